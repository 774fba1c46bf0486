namespace SolveLix.ViewModels.EditorAttributes
{
    /// <summary>
    /// Known colors as packed 0xAARRGGBB values.
    /// </summary>
    public enum ColorPickerKnownColor : uint
    {
        Automatic = 0xFF000000,
        SlateBlue = 0xFF6A5ACD
    }

    public sealed class GUIColorPickerAttribute : GUICodeEditorAttribute
    {
        /// <summary>
        /// The color offered as "Automatic" by the picker.
        /// </summary>
        public ColorPickerKnownColor AutomaticColor { get; set; }
    }
}
