namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions
{
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class RefreshScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<RefreshActionExport>>
    {
#line 1 "RefreshScreenActionTemplate.tt"
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
#line 8 "RefreshScreenActionTemplate.tt"
      this.Write("\r\n    ");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName));
      this.Write(".RaiseDataChanged();\r\n\r\n}");
#line 10 "RefreshScreenActionTemplate.tt"
            return this.GenerationEnvironment.ToString();
        }
    }
}
