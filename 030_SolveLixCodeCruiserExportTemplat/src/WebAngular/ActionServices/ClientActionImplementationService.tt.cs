#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices {
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 ".CodeCruiser\Templates\Transformation\WebAngular\ActionServices\ClientActionImplementationService.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class ClientActionImplementationService : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.ClientActionImplementationServiceExport> {
        public override string TransformText()
        {
            
            #line 1 ".CodeCruiser\Templates\Transformation\WebAngular\ActionServices\ClientActionImplementationService.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetImportCodeBehindStatement(base.ScriptObject)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nexport default class ");
            
            #line 4 ".CodeCruiser\Templates\Transformation\WebAngular\ActionServices\ClientActionImplementationService.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.ClassName(base.ScriptObject.Name)));
            
            #line default
            #line hidden
            this.Write(" extends ");
            
            #line 4 ".CodeCruiser\Templates\Transformation\WebAngular\ActionServices\ClientActionImplementationService.tt"
                                                                        this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(base.ScriptObject)));
            
            #line default
            #line hidden
            this.Write(" {\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n" +
                    "\t\tcustomActionRunner){\r\n\t\t\"ngInject\";\r\n\t\tsuper(customActionRunner);\r\n\t}\r\n}\r\n" +
                    "");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
