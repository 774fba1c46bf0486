/*
 * Kinds of tree AI actions; Generate is the zero value.
 */
namespace SolveLix.ViewModels.TreeView.Context
{
    public enum TreeAiActionKind
    {
        Generate,
        Reconstruct,
        Repair,
        Bind,
        Validate
    }
}
