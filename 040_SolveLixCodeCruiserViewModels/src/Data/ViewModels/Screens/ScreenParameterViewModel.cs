/*
 * View model for a screen parameter, using the typed view model base and showing the
 * "screen-parameter" icon.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.ViewModels.TreeView.Attributes;

using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

/// <summary>
/// The same icon name is given both here and as DefaultIconName.
/// </summary>
[AddNew(typeof(Resources), "Parameter", NameSuffix = "Parameter", IconFileName = "screen-parameter")]
public sealed class ScreenParameterViewModel : TypedViewModel<ScreenParameter, ScreenParameterProperties>
{
    public ScreenParameterViewModel(ScreenParameter model)
        : base(model)
    {
    }

    public override string DefaultIconName => "screen-parameter";
}
