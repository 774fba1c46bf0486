/*
 * Edits a split container's orientation, its collapsing panel, its fixed panel, the ratio between
 * its panels and its collapsed flag. Each setter writes straight to the model and raises its own
 * notification. Collapsable is derived from CollapsingPanel and controls whether the IsCollapsed
 * checkbox is enabled.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class SplitContainerProperties : BaseProperties<SplitContainer, SplitContainerViewModel>
{
    [Display(ResourceType = typeof(DisplayResources), Name = "SplitContainerOrientation", Description = "SplitContainerOrientationDesc", GroupName = "Basic")]
    public SplitContainerOrientation Orientation
    {
        get
        {
            return base.Model.Orientation;
        }
        set
        {
            base.Model.Orientation = value;
            OnPropertyChanged("Orientation");
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "CollapsingPanel", Description = "CollapsingPanelDesc", GroupName = "Basic")]
    public SplitContainerPanel CollapsingPanel
    {
        get
        {
            return base.Model.CollapsingPanel;
        }
        set
        {
            base.Model.CollapsingPanel = value;
            OnPropertyChanged("CollapsingPanel");
            // Collapsable has no setter and depends on CollapsingPanel, so it is notified here;
            // without this, the IsCollapsed checkbox would not re-evaluate its enabled state.
            OnPropertyChanged("Collapsable");
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "FixedPanel", Description = "FixedPanelDesc", GroupName = "Basic")]
    public SplitContainerPanel FixedPanel
    {
        get
        {
            return base.Model.FixedPanel;
        }
        set
        {
            base.Model.FixedPanel = value;
            OnPropertyChanged("FixedPanel");
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "PanelsRatio", Description = "PanelsRatioDesc", GroupName = "Basic")]
    [GUINumericUpDown(Min = 0.0, Max = 1.0, Step = 0.01, NumberDigits = 2)]
    public double PanelsRatio
    {
        get
        {
            return base.Model.PanelsRatio;
        }
        set
        {
            base.Model.PanelsRatio = value;
            OnPropertyChanged("PanelsRatio");
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "IsCollapsed", Description = "IsCollapsedDesc", GroupName = "Basic")]
    [GUICheckBox(IsEnabledBinding = "Collapsable")]
    public bool IsCollapsed
    {
        get
        {
            return base.Model.IsCollapsed;
        }
        set
        {
            base.Model.IsCollapsed = value;
            OnPropertyChanged("IsCollapsed");
        }
    }

    [Browsable(false)]
    public bool Collapsable
    {
        get
        {
            // CollapsingPanel None gives false; any other panel gives true.
            return CollapsingPanel != SplitContainerPanel.None;
        }
    }
}
