namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions
{
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
    
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class DeleteScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<DeleteActionExport>>
    {
#line 1 "DeleteScreenActionTemplate.tt"
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
#line 9 "DeleteScreenActionTemplate.tt"
      this.Write("\r\n    var keys = ");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName) );
      this.Write(".SelectedItems.Select(obj => ");
      this.Write( this.ToStringHelper.ToStringWithCulture(Templates.Transformation.WindowsClient.Common.Screens.Actions.WinClientExportExtensions.GetWinClientEntityKey( ScriptObject.Action, Context.TypesManager, "obj.")) );
      this.Write(").ToArray();\r\n    \r\n    var result = EntityManagementService.Delete<");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.EntityClassName) );
      this.Write(", ");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetEntityKeyManagedTypeName(Context.TypesManager)) );
      this.Write(">(keys);\r\n    if(result)\r\n    {\r\n        ");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName));
      this.Write(".RemoveSelectedObjects();\r\n    }\r\n    \r\n    return result;\r\n}\r\n\r\n");
#line 21 "DeleteScreenActionTemplate.tt"
            return this.GenerationEnvironment.ToString();
        }
    }
}
