namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
    /// <summary>
    /// Kind of a wizard page editor. The second group holds the names the editor conversion uses,
    /// each standing for the client editor that shows it.
    /// </summary>
    public enum WizardPageEditorType
    {
        Unsupported,
        Text,
        ComboBox,
        DateTime,
        Numeric,
        ColorPicker,
        CustomSingleField,
        CustomMultiField,
        SubEntity,
        AutocompleteComboBox,
        Check,
        Picture,

        Unknown = Unsupported,
        Enum = ComboBox,
        Boolean = Check,
        Number = Numeric,
        DynamicComboBox = AutocompleteComboBox,
        BinaryData = Picture,
        Grid = SubEntity
    }
}
