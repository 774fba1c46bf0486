/*
 * Builds C# source text for two abstract classes: DomainObjectKeys, with one int constant per key,
 * and DomainObjectPropertyKeys, with a nested abstract class per key that holds one constant per
 * child of that key. Every Write appends to GenerationEnvironment, and TransformText returns that
 * text at the end. Both loops sort the keys the same way, so the two classes list keys in the same
 * order.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata {
    using System.Linq;
    using Export.Data.Contracts.Templates;
    using Export.Data.Metadata;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CSharpDomainKeysTemplate : BaseTransformation<CSharpMetadataKeysExport> {
        
        public override string TransformText() {
            this.Write("namespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     Domain objects\' keys\r\n    /// </summary>\r\n    pub" +
                    "lic abstract class DomainObjectKeys\r\n    {\r\n");
 // Sorting by CodeName keeps the output order independent of the input order. For example, a key
 // with CodeName "Order" and Id 3 becomes "public const int Order = 3;".
 foreach(var key in ScriptObject.Keys.OrderBy(k => k.CodeName)) { 
            this.Write("         public const int ");
            this.Write(this.ToStringHelper.ToStringWithCulture(key.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(key.Id));
            this.Write(";\r\n");
 } 
            this.Write("    }\r\n\r\n    /// <summary>\r\n    ///     Domain objects\' property keys\r\n    /// </summary>\r\n    " +
                    "public abstract class DomainObjectPropertyKeys\r\n    {\r\n");
 foreach(var key in ScriptObject.Keys.OrderBy(k => k.CodeName)) {
            this.Write("        /// <summary>\r\n        ///     Property keys for ");
            this.Write(this.ToStringHelper.ToStringWithCulture(key.CodeName));
            this.Write("\r\n        /// </summary>\r\n        public abstract class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(key.CodeName));
            this.Write("\r\n        {\r\n");
 // Children are not sorted, so their constants follow the order of key.Children.
 foreach(var field in key.Children) { 
            this.Write("             public const int ");
            this.Write(this.ToStringHelper.ToStringWithCulture(field.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(field.Id));
            this.Write(";\r\n");
 } 
            this.Write("        }\r\n");
 } 
            this.Write("    }\r\n}");
            // Returns everything appended by the Write calls above.
            return this.GenerationEnvironment.ToString();
        }
    }
}
