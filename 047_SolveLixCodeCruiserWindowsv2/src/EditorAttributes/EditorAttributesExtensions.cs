/*
 * Converts the view-model editor attribute enums for binding mode and update trigger into their
 * WPF counterparts, and turns a color picker attribute's automatic color into a WPF Color. The
 * using aliases make the bare names BindingMode and UpdateSourceTrigger refer to the WPF types, so
 * the view-model enums have to be written fully qualified.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using SolveLix.ViewModels.EditorAttributes;
using BindingMode = System.Windows.Data.BindingMode;
using UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger;

namespace SolveLix.CodeCruiser.Windows.v2.EditorAttributes;

public static class EditorAttributesExtensions {
    public static BindingMode Convert(this SolveLix.ViewModels.EditorAttributes.BindingMode value) {
        switch (value) {
            case SolveLix.ViewModels.EditorAttributes.BindingMode.TwoWay:
                return BindingMode.TwoWay;
            case SolveLix.ViewModels.EditorAttributes.BindingMode.OneWay:
                return BindingMode.OneWay;
            case SolveLix.ViewModels.EditorAttributes.BindingMode.OneTime:
                return BindingMode.OneTime;
            case SolveLix.ViewModels.EditorAttributes.BindingMode.OneWayToSource:
                return BindingMode.OneWayToSource;
            case SolveLix.ViewModels.EditorAttributes.BindingMode.Default:
                return BindingMode.Default;
            // A value outside the five named members, such as an integer cast to the enum, throws
            // instead of falling back to Default.
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }

    public static UpdateSourceTrigger Convert(this SolveLix.ViewModels.EditorAttributes.UpdateSourceTrigger value) {
        switch (value) {
            case SolveLix.ViewModels.EditorAttributes.UpdateSourceTrigger.Default:
                return UpdateSourceTrigger.Default;
            case SolveLix.ViewModels.EditorAttributes.UpdateSourceTrigger.PropertyChanged:
                return UpdateSourceTrigger.PropertyChanged;
            case SolveLix.ViewModels.EditorAttributes.UpdateSourceTrigger.LostFocus:
                return UpdateSourceTrigger.LostFocus;
            case SolveLix.ViewModels.EditorAttributes.UpdateSourceTrigger.Explicit:
                return UpdateSourceTrigger.Explicit;
            default:
                // Unnamed values throw here as well, with no fallback.
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }

    public static Color GetAutomaticColor(this GUIColorPickerAttribute colorPicker) {
        var color = colorPicker.AutomaticColor;
        // After the int cast, each mask and shift extracts one byte: the top byte becomes alpha,
        // then red, green and blue. For example, 0x80FF0000 gives alpha 128, red 255, green 0 and
        // blue 0.
        var alpha = (byte) ((((int) color) & 0xff000000) >> 24);
        var red = (byte) ((((int) color) & 0x00ff0000) >> 16);
        var green = (byte) ((((int) color) & 0x0000ff00) >> 8);
        var blue = (byte) ((((int) color) & 0x000000ff) >> 0);

        return Color.FromArgb(alpha, red, green, blue);
    }
}
