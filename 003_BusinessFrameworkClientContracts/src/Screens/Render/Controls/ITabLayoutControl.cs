/*
 * Contract for a layout control that accepts tab controls one at a time.
 */
namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface ITabLayoutControl : IScreenItemControl
    {
        void AddTab(ITabControl control);
    }
}
