/*
 * Builds JavaScript text that registers the Angular service domainObjectKeysService on the module
 * 'acsys'. Its getPropertyNameById method returns the CodeName of the child key whose Id strictly
 * equals the argument.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata {
    using System.Linq;
    using Export.Data.Contracts.Templates;
    using Export.Data.Metadata;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class JsDomainKeysTemplate : BaseTransformation<JsMetadataKeysExport> {
        
        public override string TransformText() {
            this.Write("(function() {\r\n    \'use strict\';\r\n\tclass DomainObjectKeysService {\r\n\t\tcon" +
                    "structor() {}\r\n\t\tgetPropertyNameById (propertyId) {\r\n");
 // Children of all keys are merged into one list sorted by Id, with one if per child. When two
 // children share an Id, the first one listed wins. With no match the function returns undefined,
 // and because === is strict, a string such as "5" never matches 5.
 foreach(var key in ScriptObject.Keys.SelectMany(k=>k.Children).OrderBy(k=>k.Id)) { 
            this.Write("\t\t\tif (");
            this.Write(this.ToStringHelper.ToStringWithCulture(key.Id));
            this.Write(" === propertyId)\r\n\t\t\t\treturn \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(key.CodeName));
            this.Write("\";\r\n");
 } 
            this.Write("\t\t\r\n\t\t}\r\n\r\n\t}\r\n\tangular.module(\'acsys\').service(\'domainObjectKeysService\', " +
                    "DomainObjectKeysService);\r\n}).call(this);\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
