/*
 * Base for the property objects of screen content containers. Columns and Rows keep no state here
 * and return the collections from the view model's Content.Properties, so edits made through this
 * object and through the content's own properties reach the same collections.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public abstract class ScreenContentContainerProperties<T, TViewModel> :
    BaseProperties<T, TViewModel>
    where T : ScreenContentContainerItem
    where TViewModel : IScreenContentItemViewModel
{
    [GUICollectionEditor(DebugMode = true)]
    [Display(ResourceType = typeof(DisplayResources), Name = "Columns", GroupName = "Basic")]
    public ObservableCollection<DimensionProperties> Columns
    {
        get
        {
            // Reads through on every call and caches nothing in this class.
            return base.ViewModel.Content.Properties.Columns;
        }
    }

    [GUICollectionEditor(DebugMode = true)]
    [Display(ResourceType = typeof(DisplayResources), Name = "Rows", GroupName = "Basic")]
    public ObservableCollection<DimensionProperties> Rows
    {
        get
        {
            return base.ViewModel.Content.Properties.Rows;
        }
    }
}
