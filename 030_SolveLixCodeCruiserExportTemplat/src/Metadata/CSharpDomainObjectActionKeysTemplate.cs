/*
 * Builds C# source text for the partial class DomainActionKeys with a nested static class Object.
 * It holds one int constant per CUD action, pooled from every object export, named by the action's
 * MetadataKeyCodeName and valued with its ObjectId.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata {
    using System.Linq;
    using Export.Data.Contracts.Templates;
    using Export.Data.Metadata;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CSharpDomainObjectActionKeysTemplate : BaseTransformation<CSharpMetadataObjectActionKeysExport> {
        
        public override string TransformText() {
            this.Write("namespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     Domain actions\' keys\r\n    /// </summary>\r\n    p" +
                    "ublic abstract partial class DomainActionKeys\r\n    {\r\n        public static cl" +
                    "ass Object\r\n        {\r\n");
 // SelectMany merges the actions of all exports into one list sorted by MetadataKeyCodeName. Equal
 // names are written as they come; nothing here removes duplicates.
 foreach(var action in ScriptObject.ObjectExports.SelectMany(o=>o.CUDActions).OrderBy(a => a.MetadataKeyCodeName)) { 
            this.Write("             public const int ");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.MetadataKeyCodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.ObjectId));
            this.Write(";\r\n");
 } 
            this.Write("        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
