/*
 * Links the TabLayout model to its view model through BaseProperties and adds no editable
 * properties.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class TabLayoutProperties : BaseProperties<TabLayout, TabLayoutViewModel>
{
}
