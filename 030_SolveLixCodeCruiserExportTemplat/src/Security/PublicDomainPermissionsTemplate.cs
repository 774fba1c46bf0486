using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Security;
using System;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Security
{
    /// <summary>
    ///     Public domain permission template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class PublicDomainPermissionsTemplate : BaseTransformation<PublicDomainPermissionsExport>
    {
        #region Transform

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.PrintUsings("BusinessFramework");
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Domain permissions\r\n    /// </summary>\r\n    public enum" +
                    " ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("\r\n    {\r\n");
            int permissionId = 1;
            foreach (PermissionExport permission in ScriptObject.OrderBy(p => p.CodeName)) {
            this.Write("        /// <summary>\r\n        /// ");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Format("{0:G} {1}. {2}", permission.Type, string.IsNullOrEmpty(permission.DisplayName) ? permission.CodeName : permission.DisplayName, permission.Description??string.Empty)));
            this.Write("\r\n        /// </summary>\r\n        ");
            this.Write(this.ToStringHelper.ToStringWithCulture(permission.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(permissionId++));
            this.Write(",\r\n\r\n");
            }
            this.Write("        \r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
