/*
 * Builds a multi-line text control for a model member. It binds a property control with the
 * descriptor's label to the member named by the descriptor, and takes the multi-line template from
 * the control set. It then creates that template's properties through the properties service and
 * sets their line count from the descriptor. It throws if the member is missing or the control set
 * gives no multi-line template.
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
    internal sealed class WizardMultilineTextControlFactory : IWizardControlFactory
    {
        private readonly IWizardControlDescriptor _descriptor;

        public WizardMultilineTextControlFactory(IWizardControlDescriptor descriptor)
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
            var memberPair = wizard.Model.PropertyMembers.FirstOrDefault(m => m.Name == _descriptor.Member);

            if (memberPair == null)
            {
                throw new Exception(string.Format("The '{0}' member of the '{1}' data source was not found",
                    _descriptor.Member, (wizard as INamedObject)?.Name));
            }

            var propertyControl = new PropertyControl
            {
                Member = new BindingMember(memberPair),
                DisplayName = _descriptor.Label
            };

            // The as-cast yields null both when the control set is not a CommonControlSet and when
            // its MultiLineControl is null, so the single check below covers both cases.
            var template = (controlSet as CommonControlSet)?.MultiLineControl;

            if (template == null)
            {
                throw new Exception("Unable to access common control set");
            }

            // The cast requires the service to return MultiLineProperties for this template; any
            // other properties type throws InvalidCastException.
            var properties = (MultiLineProperties)controlPropertiesService.CreateControlProperties(template);
            // Only the line count is overridden; the template's other default properties stay as
            // the service created them.
            properties.LineCount = _descriptor.LineCount;

            propertyControl.SetGUIControl(template.ControlTemplateId, properties);

            return propertyControl;
        }
    }
}
