/*
 * Adds screen-level settings to the Columns and Rows inherited from
 * ScreenContentContainerProperties: display name, image link, export exclusion and hidden flag.
 * All four sit in the Basic group, and their Order values 1 to 4 fix their sequence in the editor.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public class ScreenProperties : ScreenContentContainerProperties<Screen, ScreenViewModel>
{
    [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic", Order = 1)]
    public string DisplayName
    {
        get
        {
            return base.Model.DisplayName;
        }
        set
        {
            // Unlike the other setters in this class, this one raises no change notification.
            base.Model.DisplayName = value;
        }
    }

    /// <summary>
    /// The combo box fills from a property named Images on its binding source, shows each item's
    /// DisplayName, and offers a button that clears the selection.
    /// </summary>
    [GUIComboBox(ItemsSourceBinding = "Images", DisplayMemberPath = "DisplayName", ClearSelectionButtonVisible = true)]
    [Display(ResourceType = typeof(DisplayResources), Name = "EntityImage", Description = "EntityImageDesc", GroupName = "Basic", Order = 2)]
    public ResImagePackLink Image
    {
        get
        {
            return base.Model.ImageLink;
        }
        set
        {
            // Skips both the write and the notification when the link is unchanged. The == uses
            // whatever equality ResImagePackLink defines, or reference equality if it defines
            // none.
            if (base.Model.ImageLink == value)
            {
                return;
            }
            base.Model.ImageLink = value;
            OnPropertyChanged("Image");
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "ExcludeFromExport", Description = "ExcludeFromExportDesc", GroupName = "Basic", Order = 3)]
    public bool ExcludeFromExport
    {
        get
        {
            return Model.ExcludeFromExport;
        }
        set
        {
            Model.ExcludeFromExport = value;
            OnPropertyChanged(nameof(ExcludeFromExport));
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "ScreenHidden", Description = "ScreenHiddenDesc", GroupName = "Basic", Order = 4)]
    [GUICheckBox(DebugMode = true)]
    public bool Hidden
    {
        get
        {
            return base.Model.Hidden;
        }
        set
        {
            base.Model.Hidden = value;
            OnPropertyChanged("Hidden");
        }
    }
}
