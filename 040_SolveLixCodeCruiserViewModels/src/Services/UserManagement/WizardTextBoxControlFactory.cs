/*
 * Builds a text box property control for a wizard. It binds the control to the member the
 * descriptor names, then attaches the control set's text box template together with properties
 * created for that template.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Services;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    using Data = SolveLix.CodeCruiser.Data;

    internal sealed class WizardTextBoxControlFactory : IWizardControlFactory
    {
        private readonly IWizardControlDescriptor _descriptor;


        public WizardTextBoxControlFactory(IWizardControlDescriptor descriptor)
        {
            _descriptor = descriptor;
        }


        public Data.Wizards.PropertyControl Create(
            Data.Wizards.Wizard wizard,
            IDataTypeManager dataTypesManager,
            Data.Legacy.Controls.IControlSet controlSet,
            Data.Contracts.Wizards._Obsolete.ControlsProperties.IControlPropertiesService controlPropertiesService,
            Func<string, Data.Contracts.Screens.IDataSource> dataSourceProvider)
        {
            // Model property members are searched before wizard parameters. If both have a member
            // named Amount, the model property is bound. Names are compared with string equality,
            // which is case-sensitive. If neither matches, an Exception is thrown naming the
            // member and, when the model is an INamedObject, the model's name.
            var member = wizard.Model.PropertyMembers.FirstOrDefault(m => m.Name == _descriptor.Member)
                ?? wizard.Parameters.FirstOrDefault(p => p.Name == _descriptor.Member)
                ?? throw new Exception($"The '{_descriptor.Member}' member of the '{(wizard.Model as INamedObject)?.Name}' data source was not found");

            var control = new Data.Wizards.PropertyControl
            {
                Member = new BindingMember(member),
                DisplayName = _descriptor.Label,
            };

            var template = controlSet.TextBoxControl;

            // These properties are created from the same template whose id goes to SetGUIControl,
            // so the id and the properties match.
            var properties = controlPropertiesService.CreateControlProperties(template);

            control.SetGUIControl(template.ControlTemplateId, properties);

            return control;
        }
    }
}
