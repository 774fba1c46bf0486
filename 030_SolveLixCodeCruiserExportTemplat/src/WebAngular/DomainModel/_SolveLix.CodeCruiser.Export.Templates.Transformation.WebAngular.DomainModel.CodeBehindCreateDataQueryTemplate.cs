namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.DomainModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.DataQueries;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class CodeBehindCreateDataQueryTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.DomainModel.BusinessEntityInitializationExport<DataQuery>>>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            this.Write("export default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" {\r\n\tgetNew(){\r\n\t\tconst result = {};\r\n");
 foreach (var property in this.ScriptObject.Data.Data.Properties.OfType<PathDataQueryProperty>().Where(property => !string.IsNullOrEmpty(property.DataObjectProperty.CodeDefault))) { 
            this.Write("\t\t\tresult.");
            this.Write(this.ToStringHelper.ToStringWithCulture(property.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(property.DataObjectProperty.CodeDefault == "DateTime.Now" ? "new Date()" : property.DataObjectProperty.CodeDefault));
            this.Write(";\r\n");
 } 
            this.Write("\t\treturn result;\r\n\t}\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
