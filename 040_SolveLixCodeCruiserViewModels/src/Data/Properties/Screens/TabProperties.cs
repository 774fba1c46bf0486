/*
 * Adds an editable caption to a tab's properties, alongside the Columns and Rows inherited from
 * ScreenContentContainerProperties.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class TabProperties : ScreenContentContainerProperties<Tab, TabViewModel>
{
    [Display(ResourceType = typeof(DisplayResources), Name = "TabCaption", GroupName = "Basic")]
    public string Caption
    {
        get
        {
            return base.Model.Caption;
        }
        set
        {
            base.Model.Caption = value;
            // Notifies Caption after the model is written so that bound views refresh.
            OnPropertyChanged("Caption");
        }
    }
}
