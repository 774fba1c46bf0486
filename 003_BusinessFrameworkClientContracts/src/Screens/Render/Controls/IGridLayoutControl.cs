/*
 * Contract for a grid layout control that adds each child control with its own grid appearance.
 */
using BusinessFramework.Contracts.GuiSettings.Screens;

namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface IGridLayoutControl : IScreenItemControl
    {
        void AddControl(GridAppearance appearance, IScreenItemControl control);
    }
}
