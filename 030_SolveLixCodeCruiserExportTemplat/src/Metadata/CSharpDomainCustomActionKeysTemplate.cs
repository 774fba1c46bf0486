using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Metadata;
using System.CodeDom.Compiler;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata
{
    /// <summary>
    ///     Domain actions template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CSharpDomainCustomActionKeysTemplate : BaseTransformation<CSharpMetadataCustomActionKeysExport>
    {
        #region Methods

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.Write("namespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     Domain actions\' keys\r\n    /// </summary>\r\n " +
                    "   public abstract partial class DomainActionKeys\r\n    {\r\n        public static" +
                    " class Custom\r\n        {\r\n");
            foreach (Data.ActionImplementations.Server.ServerActionImplementationExport action in ScriptObject.Actions.OrderBy(a => a.MetadataKeyCodeName)) {
            this.Write("             public const int ");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.MetadataKeyCodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.ObjectId));
            this.Write(";\r\n");
            }
            this.Write("        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
