/*
 * Properties for the first split panel. They inherit Columns and Rows and report that the name
 * cannot be edited.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class SplitPanel1Properties : ScreenContentContainerProperties<SplitPanel1, SplitPanel1ViewModel>
{
    public override bool CanEditName
    {
        get
        {
            return false;
        }
    }
}
