/*
 * Base for the property sets of individual controls, and the factory that picks the concrete type
 * from a control template. GetPropertiesType maps a template to a type. Create instantiates that
 * type, and Deserialize reads JSON into it; both return null for a null or unmatched template.
 */
using System;
using System.Text.Json;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public abstract class ControlProperties
    {
        public abstract ControlProperties? Clone();

        /// <summary>
        /// The checks run in a fixed order and the first match wins, so a template flagged as both
        /// combobox and multi-line gets ComboBoxProperties, and the status test comes before all
        /// flags.
        /// </summary>
        private static Type? GetPropertiesType(IControlTemplate? template)
        {
            if (template is null)
                return null;
            if (IsStatusControl(template))
                return typeof(StatusProperties);
            if (template.IsComboboxControl)
                return typeof(ComboBoxProperties);
            if (template.IsDateTimeControl)
                return typeof(DateTimeEditorProperties);
            if (template.IsMultiLineControl)
                return typeof(MultiLineProperties);
            if (template.IsCurrencyEditorControl)
                return typeof(CurrencyEditorProperties);
            if (template.IsNumericEditorControl)
                return typeof(NumericEditorProperties);
            if (template.IsFileUploader)
                return typeof(FileUploaderProperties);
            if (template.IsLinkLabel)
                return typeof(LinkLabelProperties);
            return null;
        }

        /// <summary>
        /// Either test is enough and case is ignored, so a template named ccstatus counts whatever
        /// its JSON name is.
        /// </summary>
        public static bool IsStatusControl(IControlTemplate? template)
        {
            return template is not null && (string.Equals(template.Name, "CcStatus", StringComparison.OrdinalIgnoreCase) ||
                                            string.Equals(template.JsonName, "status", StringComparison.OrdinalIgnoreCase));
        }

        public static ControlProperties? Create(IControlTemplate? template)
        {
            var t = GetPropertiesType(template);
            if (t == null)
                return null;
            return (ControlProperties?)Activator.CreateInstance(t);
        }

        public static ControlProperties? Deserialize(IControlTemplate? template, JsonElement json, JsonSerializerOptions? options)
        {
            var t = GetPropertiesType(template);
            if (t == null)
                return null;
            // With no options given, the library's default options apply; converter attributes on
            // properties still work, but converters added only to another options instance do not.
            return (ControlProperties?)JsonSerializer.Deserialize(json, t, options ?? JsonSerializerOptions.Default);
        }
    }
}
