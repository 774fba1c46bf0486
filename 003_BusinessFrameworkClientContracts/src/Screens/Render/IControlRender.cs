/*
 * Contract for a scoped renderer that turns screen layout settings into control objects. Create is
 * overloaded by settings type, with one overload each for screen, data block, split container,
 * grid layout, tab layout and tab.
 */
using BusinessFramework.Client.Contracts.Screens.Render.Controls;
using BusinessFramework.Contracts.GuiSettings.Screens;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Screens.Render
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IControlRender
    {
        IScreenControl Create(Screen settings);
        /// <summary>
        /// The data block overload also takes a view model for its custom area.
        /// </summary>
        IDataBlockControl Create(DataBlock settings, object customAreaViewModel);
        ISplitContainerControl Create(SplitContainer settings);
        IGridLayoutControl Create(GridLayout settings);
        ITabLayoutControl Create(TabLayout settings);
        ITabControl Create(Tab settings);
        /// <summary>
        /// Takes no settings object; the caller passes the two flags directly.
        /// </summary>
        IFunctionalContainer CreateFunctionalContainer(bool toolbar, bool quickFilter);
    }
}
