using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Metadata;
using System.CodeDom.Compiler;
using System.Linq;
using System;
using SolveLix.Data.Contracts.Utils;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata
{
    /// <summary>
    ///     Domain actions template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CSharpDomainCustomActionsTemplate : BaseTransformation<CSharpMetadataCustomActionsExport>
    {
        #region Transform

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.PrintUsings("BusinessFramework.Contracts.Metadata");
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     Domain actions\' keys\r\n    /// </summary>\r\n " +
                    "   public abstract partial class DomainActions\r\n    {\r\n        public static" +
                    " class Custom\r\n        {\r\n");
            foreach (var actions in ScriptObject.Actions.GroupBy(a => a.Service).OrderBy(g => g.Key.CodeName)) {
            this.Write("            public static class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(actions.Key.CodeName));
            this.Write("\r\n            {\r\n");
            foreach (Data.ActionImplementations.Server.ServerActionImplementationExport action in actions.OrderBy(a => a.CodeName)) {
            this.Write("                public static readonly CustomDomainAction ");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.CodeName));
            this.Write(" = new CustomDomainAction(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.CodeName));
            this.Write("\", DomainActionKeys.Custom.");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.MetadataKeyCodeName));
            this.Write(", @\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.DisplayName.ToVerbatium()));
            this.Write("\", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.IsSystem.ToString().ToLower()));
            this.Write(");\r\n");
            }
            this.Write("            }\r\n\r\n");
            }
            this.Write("        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
