/*
 * Builds a wizard control that edits one model member through a searchable combo box. It finds the
 * wizard model member named by the descriptor and binds a new property control to it with the
 * descriptor's label. It then resolves the lookup data source and its value and display fields,
 * and attaches combo box properties built from them under the control set's combo box template. If
 * the member, value field or display field name finds no match, it throws before any control is
 * returned.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardComboBoxControlFactory : IWizardControlFactory
    {
        private readonly IWizardControlDescriptor _descriptor;

        public WizardComboBoxControlFactory(IWizardControlDescriptor descriptor)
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
            // Takes the first model member with the descriptor's Member name; the error message
            // names the model only when it is an INamedObject.
            var rightControlMember = wizard.Model.PropertyMembers
                .FirstOrDefault(m => m.Name == _descriptor.Member);

            if (rightControlMember == null)
            {
                throw new Exception(string.Format("The '{0}' member of the '{1}' data source was not found",
                    _descriptor.Member, (wizard.Model as INamedObject)?.Name));
            }

            var propertyControlRight = new PropertyControl
            {
                Member = new BindingMember(rightControlMember),
                DisplayName = _descriptor.Label
            };

            var properties = controlSet.ComboboxControl;
            // The lookup data source is resolved by name through the caller's provider and need
            // not be the wizard's own data source.
            var dataSource = dataSourceProvider(_descriptor.DataSource);

            // The value and display fields are looked up separately by name, so both may name the
            // same field.
            IEntityField valueMember = dataSource.Fields
                .FirstOrDefault(f => f.Name == _descriptor.ValueMember);

            if (valueMember == null)
            {
                throw new Exception(string.Format("The '{0}' field of the '{1}' data source not found",
                    _descriptor.ValueMember, _descriptor.DataSource));
            }

            IEntityField displayMember = dataSource.Fields
                .FirstOrDefault(f => f.Name == _descriptor.DisplayMember);

            if (displayMember == null)
            {
                throw new Exception(string.Format("The '{0}' field of the '{1}' data source not found",
                    _descriptor.DisplayMember, _descriptor.DataSource));
            }

            // The properties are built here directly, not through the control properties service,
            // and every combo box from this factory is marked as a search control.
            ComboBoxProperties cp2 = new ComboBoxProperties
            {
                Source = dataSource,
                ValueMember = valueMember,
                DisplayMember = displayMember,
                IsSearchControl = true
            };

            // The template id comes from the control set's combo box entry, so the control is
            // rendered with that template and these properties.
            propertyControlRight.SetGUIControl(properties.ControlTemplateId, cp2);

            return propertyControlRight;
        }
    }
}
