#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices {
    using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ClientActionCodeBehind : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.ClientActionImplementationServiceExport>> {
        public override string TransformText()
        {
            
            #line 3 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
  
	var action = base.ScriptObject.Data;


            
            #line default
            #line hidden
            this.Write("export default class ");
            
            #line 9 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(action)));
            
            #line default
            #line hidden
            this.Write("{\r\n    constructor(\r\n    //--  custom dependencies\r\n    //-- /custom depen" +
                    "dencies\r\n    customActionRunner){\r\n        this.customActionRunner = customAc" +
                    "tionRunner;\r\n    }\r\n");
            
            #line 16 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
PushIndent("    "); 
            
            #line default
            #line hidden
            
            #line 16 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
                              foreach(var method in action.GetMethods(this.Context.TypesManager, true)) { 
            
            #line default
            #line hidden
            
            #line 17 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
      this.PrintJavaScriptMethodSignature(method.Signature, this.Context.TypesManager, ((SolveLix.CodeCruiser.Export.Data.Common.SignatureBase)method.Signature).Name, null, "{", true);
            
            #line default
            #line hidden
            
            #line 17 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
                                                                                                                             
            
            #line default
            #line hidden
            
            #line 18 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
      this.WriteLine(base.Context.Transform(method.ToWeb(), base.Platform));
            
            #line default
            #line hidden
            
            #line 19 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
      }
            
            #line default
            #line hidden
            
            #line 20 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\ActionServices\ClientActionCodeBehind.tt"
PopIndent();
            
            #line default
            #line hidden
            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
