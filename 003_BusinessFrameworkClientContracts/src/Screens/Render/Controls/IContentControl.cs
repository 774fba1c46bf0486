/*
 * Contract for a screen control that can host another control as its content.
 */
namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface IContentControl : IScreenItemControl
    {
        void SetContent(IScreenItemControl content);
    }
}
