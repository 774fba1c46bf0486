/*
 * Builds a wizard control for a model member using whatever template the control set picks for it.
 * The member named by the descriptor is bound to a new property control with the descriptor's
 * label. The control set chooses a template from that member with the data type manager, and the
 * properties service creates that template's default properties. No property is changed
 * afterwards, unlike the combo box and multi-line factories.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardDefaultControlFactory : IWizardControlFactory
    {
        private readonly IWizardControlDescriptor _descriptor;

        public WizardDefaultControlFactory(IWizardControlDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public PropertyControl Create(
            Wizard wizard,
            IDataTypeManager dataTypesManager,
            IControlSet controlSet,
            IControlPropertiesService controlPropertiesService,
            Func<string, IDataSource> dataSourceProvider)
        {
            // Takes the first model member with the descriptor's Member name; a missing name
            // throws before any control is built.
            var memberPair = wizard.Model.PropertyMembers
                .FirstOrDefault(m => m.Name == _descriptor.Member);

            if (memberPair == null)
            {
                throw new Exception(string.Format("The '{0}' member of the '{1}' data source was not found",
                    _descriptor.Member, (wizard.Model as INamedObject)?.Name));
            }

            var property = new PropertyControl
            {
                Member = new BindingMember(memberPair),
                DisplayName = _descriptor.Label
            };

            // The template choice is left to the control set, given the member and the data type
            // manager.
            var template = controlSet.GetControlTemplate(memberPair, dataTypesManager);

            var properties = controlPropertiesService.CreateControlProperties(template);

            property.SetGUIControl(template.ControlTemplateId, properties);

            return property;
        }
    }
}
