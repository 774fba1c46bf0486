namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Screens
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindScreenServiceTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.Screens.ScreenServiceExport>>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            SolveLix.CodeCruiser.Data.Contracts.Export.UsedService[] usedServices =
                this.ScriptObject.Data.ActionExports.SelectMany(a => a.GetUsedServices())
                .Distinct()
                .OrderBy(s => s.VariableName)
                .ToArray();
            
            string serviceDependencies = $"$translate, stringFormat, {"enumsService"}, {string.Join(", ", usedServices.Select(s => SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(s.VariableName)))}";

            this.Write("import { restoreDefaultCanExecute, disableAll } from \'../../../services/actio" +
                    "ns/actionConstructor\';\r\nexport default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(this.ScriptObject.Data)));
            this.Write("{\r\n    constructor(\r\n        //--  custom dependencies\r\n        //-- /custom " +
                    "dependencies\r\n        ");
            this.Write(this.ToStringHelper.ToStringWithCulture(serviceDependencies));
            this.Write(") {\r\n        \"ngInject\";\r\n        Object.assign(this, {");
            this.Write(this.ToStringHelper.ToStringWithCulture(serviceDependencies));
            this.Write("});\r\n    }\r\n\r\n");
 foreach (var blockRegion in this.ScriptObject.Data.BlockRegions.Where(br => br.ScreenBlock is SolveLix.CodeCruiser.Data.ScreenBlocks.DetailsScreenBlock).OrderBy(r => r.CodeName)) {  
            this.Write("    ");
            this.Write(this.ToStringHelper.ToStringWithCulture(blockRegion.CodeName));
            this.Write("CustomizeFields(fields) {\r\n        // hideEmpty\r\n    }\r\n\r\n");
 }  
foreach (var actionExport in this.ScriptObject.Data.ActionExports.Where(a => a.ActionType != SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType.Composite).OrderBy(a => a.Name)) {
            this.WriteLine(this.Context.Transform(actionExport, this.Platform));
}
 foreach (var filter in this.ScriptObject.Data.DataFilters.OrderBy(f => f.Key)) { 
            this.Write("    ");
            this.Write(this.ToStringHelper.ToStringWithCulture(filter.Key));
            this.Write("SourceFilter(contextState) {\r\n");
            this.PushIndent("        ");
            this.Write("return ");
            this.Write(filter.Value);
            this.WriteLine(";");
            this.PopIndent();
            this.Write("    }\r\n");
 } 
            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
