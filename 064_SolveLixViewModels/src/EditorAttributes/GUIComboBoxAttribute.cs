namespace SolveLix.ViewModels.EditorAttributes
{
    /// <summary>
    /// Drop-down whose items come from the binding path ItemsSourceBinding.
    /// </summary>
    public class GUIComboBoxAttribute : GUICodeEditorAttribute
    {
        public string ItemsSourceBinding { get; set; }

        public string DisplayMemberPath { get; set; }

        /// <summary>
        /// When empty, the selected item itself is the value.
        /// </summary>
        public string SelectedValuePath { get; set; }

        public bool ClearSelectionButtonVisible { get; set; }
    }

    /// <summary>
    /// Drop-down of check boxes; the value is the list of checked items.
    /// </summary>
    public sealed class GUICheckedListComboBoxAttribute : GUICodeEditorAttribute
    {
        public string ItemsSourceBinding { get; set; }
    }

    /// <summary>
    /// Drop-down of check boxes that also carry a sort direction.
    /// </summary>
    public sealed class GUISortingCheckedListComboBoxAttribute : GUICodeEditorAttribute
    {
        public string ItemsSourceBinding { get; set; }
    }
}
