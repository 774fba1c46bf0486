namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    /// <summary>
    /// A control built for one item of a screen's layout.
    /// </summary>
    public interface IScreenItemControl
    {
    }

    /// <summary>
    /// The control of one tab, holding the tab's content.
    /// </summary>
    public interface ITabControl : IContentControl
    {
    }
}
