/*
 * Describes a control template: its names, binding and data source property names, label and text
 * support, namespace, a Guid id with its string form, and flags that classify the kind of control.
 * Equals and GetHashCode are declared on the contract itself, so they are listed next to the other
 * members.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete
{
    public interface IControlTemplate
    {
        string Name { get; }
        string JsonName { get; }
        string DisplayName { get; }
        bool Binding { get; }
        string BindingProperty { get; }
        string DataSourceProperty { get; }

        bool Equals(object obj);

        int GetHashCode();

        bool HasLabel { get; }
        bool HasTextProperty { get; }
        string Namespace { get; }
        bool SupportInitialize { get; }

        string TextProperty { get; }

        Guid ControlTemplateId { get; }
        string ControlTemplateIdString { get; }
        bool IsBigControl { get; }
        bool IsMultiLineControl { get; }
        bool IsCurrencyEditorControl { get; }
        bool IsNumericEditorControl { get; }
        bool IsLabelControl { get; }
        bool IsDefaultControl { get; }
        bool IsComboboxControl { get; }
        bool IsDateTimeControl { get; }
        bool IsGridEditorControl { get; }
        bool IsTreeControl { get; }
        bool IsSearchControl { get; }
        bool IsGridControl { get; }
        bool IsFileUploader { get; }
        bool IsLinkLabel { get; }
        /// <summary>
        /// The only settable member; every other member of the template is read-only.
        /// </summary>
        int BigControlDefaultHeight { get; set; }
    }
}
