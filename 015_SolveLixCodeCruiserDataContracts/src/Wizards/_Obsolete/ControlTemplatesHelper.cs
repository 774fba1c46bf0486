/*
 * Holds the fixed list of standard form controls a wizard page can place, each a private
 * ControlTemplate built when the class is initialized. Each entry gives the control's class name,
 * its JSON name, a display name, a fixed Guid id and the property the control binds to. Object
 * initializers switch on the flags that set a control apart. Templates compare by id alone, so a
 * lookup by a stored id finds the entry whatever its other values.
 */
using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete
{
    /// <summary>
    /// The standard form controls a wizard page can place. Projects keep a control by its id
    /// (binary) or its JSON name, so neither may change.
    /// </summary>
    public static class ControlTemplatesHelper
    {
        /// <summary>
        /// Entries keep this order; the text editor is the only one flagged as default, and the
        /// label is the only one with no binding property, so its Binding is false.
        /// </summary>
        public static IReadOnlyList<IControlTemplate> Controls { get; } = new IControlTemplate[]
        {
            new ControlTemplate("CcTextEditor", "text", "Text editor", "b642fc2e-59e9-4026-9f57-5ff2a22de6d6", "Text") { IsDefaultControl = true },
            new ControlTemplate("CcMaskedTextEditor", "maskedText", "Masked text editor", "04a6bfb2-b3fd-49fb-9fa0-18ae6f0666cd", "Text"),
            new ControlTemplate("CcMultilineTextEditor", "multilineText", "Multiline text editor", "2ea0bc0d-4de4-4524-bd94-51ffbd91f904", "Text") { IsMultiLineControl = true, IsBigControl = true, BigControlDefaultHeight = 63 },
            new ControlTemplate("CcCheckBox", "check", "Check box", "27d1cbdc-5e79-4fdd-8f36-03b2d51d6283", "Checked") { HasLabel = false, TextProperty = "Text" },
            new ControlTemplate("CcRadioButton", "radioButton", "Radio button", "8db13afe-ab2e-4a1c-928a-969d1771c9cb", "Checked") { HasLabel = false, TextProperty = "Text" },
            new ControlTemplate("CcDateEditor", "date", "Date editor", "cd1c2b2f-802f-4974-94e1-4e89a653ea47", "Value") { IsDateTimeControl = true },
            new ControlTemplate("CcNumericEditor", "numeric", "Numeric editor", "c4135866-14e3-44af-aafd-8df49135ccf2", "Value") { IsNumericEditorControl = true },
            new ControlTemplate("CcPercentEditor", "percent", "Percent editor", "b379c934-1664-44d8-998f-41367d6304f4", "Value") { IsNumericEditorControl = true },
            new ControlTemplate("CcCurrencyEditor", "currency", "Currency editor", "3685aaec-a420-4e45-88fa-a085a251f7db", "Value") { IsCurrencyEditorControl = true },
            new ControlTemplate("CcComboBox", "comboBox", "Combo box", "9937d20d-42ef-4889-a089-4ccf7b346003", "SelectedValue") { IsComboboxControl = true, DataSourceProperty = "DataSource" },
            new ControlTemplate("CcDynamicSearchComboBox", "searchComboBox", "Search combo box", "37f75b76-7da4-4887-b790-6460e10f4fee", "SelectedValue") { IsSearchControl = true, DataSourceProperty = "DataSource", SupportInitialize = true },
            new ControlTemplate("CcStatus", "status", "Status", "eecf1d9b-d3d3-4095-b6fc-807f97840891", "SelectedValue") { DataSourceProperty = "DataSource" },
            new ControlTemplate("CcFileUploader", "fileUploader", "File uploader", "fcf0c82a-2e3a-4aa8-a3b7-9b35ebf86325", "Value") { IsFileUploader = true },
            new ControlTemplate("CcLinkLabel", "fileLink", "Link label", "3ff546ed-809b-427f-a9d3-3028c32b84bd", "Value") { IsLinkLabel = true },
            new ControlTemplate("CcLabel", "label", "Label", "304285e4-09ec-468b-a46f-584e46e99588", null) { HasLabel = false, TextProperty = "Text", IsLabelControl = true },
        };

        /// <summary>
        /// Read-only after construction except BigControlDefaultHeight; flags not set by an
        /// initializer keep their defaults (false, except HasLabel), and optional property names
        /// stay null.
        /// </summary>
        private sealed class ControlTemplate : IControlTemplate
        {
            public ControlTemplate(string name, string jsonName, string displayName, string id, string bindingProperty)
            {
                Name = name;
                JsonName = jsonName;
                DisplayName = displayName;
                // Guid.Parse throws on a malformed id; as this runs while Controls is initialized,
                // one bad id makes the whole class fail to load.
                ControlTemplateId = Guid.Parse(id);
                BindingProperty = bindingProperty;
            }

            public string Name { get; }
            public string JsonName { get; }
            public string DisplayName { get; }
            /// <summary>
            /// Derived from BindingProperty: null, as for the label, gives false.
            /// </summary>
            public bool Binding => BindingProperty != null;
            public string BindingProperty { get; }
            public string DataSourceProperty { get; init; }
            /// <summary>
            /// True unless turned off; the check box, radio button and label turn it off and name
            /// "Text" as their TextProperty.
            /// </summary>
            public bool HasLabel { get; init; } = true;
            public bool HasTextProperty => TextProperty != null;
            public string Namespace => "CodeCruiser.Controls";
            public bool SupportInitialize { get; init; }
            public string TextProperty { get; init; }
            public Guid ControlTemplateId { get; }
            /// <summary>
            /// Guid.ToString gives the lower-case hyphenated form, e.g.
            /// "b642fc2e-59e9-4026-9f57-5ff2a22de6d6" for the text editor.
            /// </summary>
            public string ControlTemplateIdString => ControlTemplateId.ToString();
            public bool IsBigControl { get; init; }
            public bool IsMultiLineControl { get; init; }
            public bool IsCurrencyEditorControl { get; init; }
            public bool IsNumericEditorControl { get; init; }
            public bool IsLabelControl { get; init; }
            public bool IsDefaultControl { get; init; }
            public bool IsComboboxControl { get; init; }
            public bool IsDateTimeControl { get; init; }
            /// <summary>
            /// Fixed false: none of these templates is a grid, grid editor or tree control.
            /// </summary>
            public bool IsGridEditorControl => false;
            public bool IsTreeControl => false;
            public bool IsSearchControl { get; init; }
            public bool IsGridControl => false;
            public bool IsFileUploader { get; init; }
            public bool IsLinkLabel { get; init; }
            /// <summary>
            /// Plain setter, unlike the init flags; only the multiline text editor sets it (63),
            /// the rest keep 0.
            /// </summary>
            public int BigControlDefaultHeight { get; set; }

            /// <summary>
            /// Equal to any IControlTemplate with the same id, whatever its other values;
            /// GetHashCode uses the same id so hashed lookups agree.
            /// </summary>
            public override bool Equals(object obj) => obj is IControlTemplate other && other.ControlTemplateId == ControlTemplateId;

            public override int GetHashCode() => ControlTemplateId.GetHashCode();

            /// <summary>
            /// Shows the display name, e.g. "Text editor".
            /// </summary>
            public override string ToString() => DisplayName;
        }
    }
}
