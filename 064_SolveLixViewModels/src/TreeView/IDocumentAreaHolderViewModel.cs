namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// Anything that exposes a document area.
    /// </summary>
    public interface IDocumentAreaHolderViewModel
    {
        /// <summary>
        /// Gets the document area view model.
        /// </summary>
        IDocumentAreaViewModel Area { get; }
    }
}
