namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions
{
    using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class CreateNewWizardScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<CreateNewWizardActionExport>>
    {
#line 1 "CreateNewWizardScreenActionTemplate.tt"
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
#line 13 "CreateNewWizardScreenActionTemplate.tt"
      this.Write("    var result = EntityManagementService.New(DomainWizards.");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.CodeName) );
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.HasParameters ? $", {ScriptObject.DoMethodName}_SetParameters" : string.Empty) );
      this.Write( ", " );
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.DoMethodName) );
      this.Write(@"_SetDefaults);
    if (result.SaveToServerComplete)
    {
        ");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName));
      this.Write(@".RaiseDataChanged();
    }
    
    return result;
}

protected virtual void ");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.DoMethodName));
      this.Write("_SetDefaults(");
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.HasParameters ? $"{ScriptObject.Action.Wizard.ParametersCodeName} parameters, " : string.Empty) );
      this.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.Model.CodeName) );
      this.Write(" entity)\r\n{\r\n");
#line 28 "CreateNewWizardScreenActionTemplate.tt"
if (ScriptObject.Action.HasDefaults)
{
    foreach (var @default in ScriptObject.Action.Defaults)
    {

        if (@default.InputValueType != InputValueType.DefaultValue)
        {

#line default
#line hidden
      this.Write("    entity.");
      this.Write( this.ToStringHelper.ToStringWithCulture(@default.Name) );
      this.Write(" = ");
      this.Write( this.ToStringHelper.ToStringWithCulture(Templates.Transformation.WindowsClient.Common.Screens.Actions.WinClientExportExtensions.GetHandledValue(@default)) );
      this.Write(";\r\n");
#line 34 "CreateNewWizardScreenActionTemplate.tt"
}

#line default
#line hidden
#line 35 "CreateNewWizardScreenActionTemplate.tt"
    }
}

#line default
#line hidden
      this.Write("}\r\n\r\n");
#line 38 "CreateNewWizardScreenActionTemplate.tt"
if (ScriptObject.Action.HasParameters)
{

#line default
#line hidden
      this.Write("  \r\nprotected virtual void ");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.DoMethodName));
      this.Write("_SetParameters(");
      this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.ParametersCodeName));
      this.Write(" parameters)\r\n{\r\n");
#line 40 "CreateNewWizardScreenActionTemplate.tt"
    foreach (var parameter in ScriptObject.Action.Parameters)
    {
        if (parameter.InputValueType != InputValueType.DefaultValue)
        {

#line default
#line hidden
      this.Write("        parameters.");
      this.Write( this.ToStringHelper.ToStringWithCulture(parameter.Name) );
      this.Write(" = ");
      this.Write( this.ToStringHelper.ToStringWithCulture(Templates.Transformation.WindowsClient.Common.Screens.Actions.WinClientExportExtensions.GetHandledValue(parameter)) );
      this.Write(";\r\n");
#line 44 "CreateNewWizardScreenActionTemplate.tt"
        }        
    }

#line default
#line hidden
      this.Write("}\r\n");
#line 47 "CreateNewWizardScreenActionTemplate.tt"
}
#line default
#line hidden
            return this.GenerationEnvironment.ToString();
        }
    }
}
