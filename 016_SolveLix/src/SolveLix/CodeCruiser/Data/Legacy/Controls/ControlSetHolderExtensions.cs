/*
 * Builds wizard PropertyControl objects for a typed member. It asks the holder's control set for a
 * template, binds the control to the member through a BindingMember, and attaches the properties
 * the service creates from that template together with the template id. The combo-box variant also
 * fills ComboBoxProperties with a data object as its source. It then picks the value and display
 * fields from that object's domain fields by matching their names.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.DatatypeSystem.Contracts;
using PropertyControl = SolveLix.CodeCruiser.Data.Wizards.PropertyControl;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    public static class ControlSetHolderExtensions
    {
        public static PropertyControl CreateWizardProperty(this IControlSetHolder controlSetHolder, IControlPropertiesService controlPropertiesService,
													       ITypedMember typedMember, IDataTypeManager typeManager)
        {
            // The template depends on the member's data type as resolved by the type manager.
            var template = controlSetHolder.ControlSet.GetControlTemplate(typedMember, typeManager);
            var propertyControl = new PropertyControl{
				Member = new BindingMember(typedMember)
			};

            // The template id and its properties travel together, so the control is tied to the
            // same template the properties were built from.
            propertyControl.SetGUIControl(template.ControlTemplateId, controlPropertiesService.CreateControlProperties(template));
            return propertyControl;
        }

        public static PropertyControl CreateComboBoxWizardProperty(this IControlSetHolder controlSetHolder, IControlPropertiesService controlPropertiesService,
                                                         ITypedMember typedMember, IDataTypeManager typeManager, IDataObject dataObject)
        {
            var comboBoxControl = controlSetHolder.ControlSet.GetControlComboBoxTemplate(typedMember, typeManager);
            var propertyControl = new PropertyControl{
				Member = new BindingMember(typedMember)
			};
            // The cast throws InvalidCastException if the service returns any other properties
            // type for a combo-box template.
            var comboBoxProperties = (ComboBoxProperties)controlPropertiesService.CreateControlProperties(comboBoxControl);
            comboBoxProperties.Source = dataObject;
            // This is the first field named "Id" in any letter case, or null when there is none;
            // ComboBoxLogics then emits "Id" as the value member.
            comboBoxProperties.ValueMember = dataObject.GetDomainFields().FirstOrDefault(p => p.Name.Equals("Id", StringComparison.OrdinalIgnoreCase));
            // Matching is by substring, so fields such as "FileName" or "Surname" also qualify.
            var displayProp = dataObject.GetDomainFields().FirstOrDefault(p => p.Name.IndexOf("name", StringComparison.OrdinalIgnoreCase) >= 0);
            // Fallback order is title, caption, code, first Text field, then the first field. For
            // fields Id, ProductCode and Title, "Title" wins because title is tried before code.
            // The result is null only when the object has no domain fields.
            if (displayProp == null) displayProp = dataObject.GetDomainFields().FirstOrDefault(p => p.Name.IndexOf("title", StringComparison.OrdinalIgnoreCase) >= 0) ??
                                                   dataObject.GetDomainFields().FirstOrDefault(p => p.Name.IndexOf("caption", StringComparison.OrdinalIgnoreCase) >= 0) ??
                                                   dataObject.GetDomainFields().FirstOrDefault(p => p.Name.IndexOf("code", StringComparison.OrdinalIgnoreCase) >= 0) ??
                                                   dataObject.GetDomainFields().FirstOrDefault(p => p.DomainType == DomainFieldType.Text) ??
                                                   dataObject.GetDomainFields().FirstOrDefault();
            comboBoxProperties.DisplayMember = displayProp;

            propertyControl.SetGUIControl(comboBoxControl.ControlTemplateId, comboBoxProperties);
            return propertyControl;
        }
    }
}
