/*
 * Exposes a screen group's display name and colour for editing, with the colour stored in the
 * model as three separate bytes.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public class ScreenGroupProperties : BaseProperties<ScreenGroup, ScreenGroupViewModel>
{
    [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic")]
    public string DisplayName
    {
        get
        {
            return base.Model.DisplayName;
        }
        set
        {
            // Unlike ModuleColor, this setter raises no change notification.
            base.Model.DisplayName = value;
        }
    }

    [GUIColorPicker(AutomaticColor = ColorPickerKnownColor.SlateBlue)]
    [Display(ResourceType = typeof(DisplayResources), Name = "ScreenGroupColor", GroupName = "Basic")]
    public Color ModuleColor
    {
        get
        {
            // Model.Color is read as red, green, blue; Color.FromRgb sets alpha to 255, so bytes
            // 10, 20, 30 give an opaque colour with those channels.
            return Color.FromRgb(Model.Color[0], Model.Color[1], Model.Color[2]);
        }
        set
        {
            // The incoming alpha is dropped; only R, G and B are stored.
            Model.Color[0] = value.R;
            Model.Color[1] = value.G;
            Model.Color[2] = value.B;
            OnPropertyChanged("ModuleColor");
        }
    }
}
