namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.DomainModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.DataObjects;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindCreateDataObjectTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.DomainModel.BusinessEntityInitializationExport<DataObject>>>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            this.Write("export default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" {\r\n\tgetNew(){\r\n\t\tconst result = {};\r\n");
 foreach (var property in this.ScriptObject.Data.Data.GetPlainProperties().Where(property => !string.IsNullOrEmpty(property.CodeDefault))) { 
            this.Write("\t\t\tresult.");
            this.Write(this.ToStringHelper.ToStringWithCulture(property.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(property.CodeDefault == "DateTime.Now" ? "new Date()" : property.CodeDefault));
            this.Write(";\r\n");
 } 
            this.Write("\t\treturn result;\r\n\t}\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
