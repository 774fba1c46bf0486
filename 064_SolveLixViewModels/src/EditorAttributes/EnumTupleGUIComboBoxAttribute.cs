/*
 * Sets the combo box's display path to Item1 and its selected-value path to Item2, for tuple
 * items.
 */
namespace SolveLix.ViewModels.EditorAttributes;

public sealed class EnumTupleGUIComboBoxAttribute : GUIComboBoxAttribute
{
    public EnumTupleGUIComboBoxAttribute()
    {
        DisplayMemberPath = "Item1";
        SelectedValuePath = "Item2";
    }
}
