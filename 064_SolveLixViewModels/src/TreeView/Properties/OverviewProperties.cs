/*
 * Supplies an item's icon and name for overview displays by reading the view model on each access,
 * so no value goes stale; the default subclass adds nothing.
 */
namespace SolveLix.ViewModels.TreeView.Properties
{
    /// <summary>
    /// Overview data of an item, read from the item each time.
    /// </summary>
    public abstract class BaseOverviewProperties : NotifyObject, IOverviewProperties
    {
        /// <summary>
        /// A null view model makes IconName and Name throw.
        /// </summary>
        protected BaseOverviewProperties(ITreeItemViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public virtual string IconName => ViewModel.IconName;

        public virtual string Name => ViewModel.DisplayName;

        public ITreeItemViewModel ViewModel { get; }
    }

    public sealed class DefaultOverviewProperties : BaseOverviewProperties
    {
        public DefaultOverviewProperties(ITreeItemViewModel viewModel) : base(viewModel)
        {
        }
    }
}
