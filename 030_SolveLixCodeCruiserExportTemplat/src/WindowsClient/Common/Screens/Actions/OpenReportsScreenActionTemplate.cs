namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions
{
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class OpenReportsScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<OpenReportsActionExport>>
    {
#line 1 "OpenReportsScreenActionTemplate.tt"
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
#line 8 "OpenReportsScreenActionTemplate.tt"
      this.Write("\r\n    if (");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName) );
      this.Write(".ActiveItem == null || !ReportViewer.IsReportSupported(");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName) );
      this.Write(@".ItemType))
    {
        return;
    }

    ReportViewer.OpenReportForm(");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName));
      this.Write(@".SelectedItems);
}
");
#line 18 "OpenReportsScreenActionTemplate.tt"
            return this.GenerationEnvironment.ToString();
        }
    }
}
