using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Security;
using System;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Security
{
    /// <summary>
    ///     Security service template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class SecurityService : BaseTransformation<SecurityServiceExport>
    {
        #region Transform

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.PrintUsings("System.Collections.Generic", "{0}.Contracts", "{0}.WebAPI.Contracts");
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    partial class SecurityService\r\n    {\r\n        private PublicDomainPermission" +
                    "s[] GetPublicPermissions()\r\n        {\r\n            var permissions = new List<Pu" +
                    "blicDomainPermissions>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Count()));
            this.Write(");\r\n\r\n");
            foreach (PermissionExport permission in ScriptObject.OrderBy(p => p.CodeName)) {
            this.Write("            if (Authorize(DomainPermissions.");
            this.Write(this.ToStringHelper.ToStringWithCulture(permission.CodeName));
            this.Write("))\r\n            {\r\n                permissions.Add(PublicDomainPermissions.");
            this.Write(this.ToStringHelper.ToStringWithCulture(permission.CodeName));
            this.Write(");\r\n            }\r\n");
            }
            this.Write("\r\n            return permissions.ToArray();\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
