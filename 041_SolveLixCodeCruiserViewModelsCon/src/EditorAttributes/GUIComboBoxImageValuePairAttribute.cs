using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes
{
    /// <summary>
    /// Implements an editor attribute that allows display elements of a collections in a special editor dropdown combobox.
    /// </summary>
    public sealed class GUIComboBoxImageValuePairAttribute : GUIComboBoxAttribute
    {
        public GUIComboBoxImageValuePairAttribute()
        {
            // The combobox stores the pair's Value and shows its DisplayName, using the style with
            // this key.
            SelectedValuePath = nameof(IImageValuePair.Value);
            DisplayMemberPath = nameof(IImageValuePair.DisplayName);
            Style = "ImageValuePairComboBoxStyle";
        }
    }
}
