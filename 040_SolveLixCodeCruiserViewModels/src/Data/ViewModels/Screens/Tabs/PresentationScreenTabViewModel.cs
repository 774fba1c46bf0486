/*
 * Gives a screen's presentation tab a document area that holds only a reference to its parent
 * ScreenViewModel, set in the constructor.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class PresentationScreenTabViewModel : DocumentAreaViewModel
    {
        /// <exclude />
        public PresentationScreenTabViewModel(ScreenViewModel parent)
        {
            // Parent also stays publicly settable after construction.
            Parent = parent;
        }

        /// <summary>
        /// The parent <see cref="ScreenViewModel"/>.
        /// </summary>
        public ScreenViewModel Parent { get; set; }
    }
}
