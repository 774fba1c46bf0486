namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Screens
{
    using System.CodeDom.Compiler;
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class ScreenServiceTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Screens.ScreenServiceExport>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            SolveLix.CodeCruiser.Data.Contracts.Export.UsedService[] usedServices =
                this.ScriptObject.ActionExports.SelectMany(a => a.GetUsedServices())
                .Distinct()
                .OrderBy(s => s.VariableName)
                .ToArray();
            
            string serviceDependencies = $"$translate, stringFormat, {"enumsService"}, {string.Join(", ", usedServices.Select(s => SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(s.VariableName)))}";

            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetImportCodeBehindStatement(this.ScriptObject)));
            this.Write("\r\n\r\nexport default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.ClassName(this.ScriptObject.Name)));
            this.Write(" extends ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(this.ScriptObject)));
            this.Write("{\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n" +
                    "\t\t");
            this.Write(this.ToStringHelper.ToStringWithCulture(serviceDependencies));
            this.Write(") {\r\n\t\t\"ngInject\";\r\n\t\tsuper(");
            this.Write(this.ToStringHelper.ToStringWithCulture(serviceDependencies));
            this.Write(");\r\n    }\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
