/*
 * Contract for a two-panel split control, with each panel given its own content.
 */
namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface ISplitContainerControl : IScreenItemControl
    {
        void SetPanel1Content(IScreenItemControl content);
        void SetPanel2Content(IScreenItemControl content);
    }
}
