/*
 * Builds the three screen tab view models for a given ScreenViewModel by delegating to one
 * injected factory per tab type. It keeps no state beyond those three factories, and each Create
 * method passes the parent through unchanged and returns whatever the matching factory creates.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs
{
    internal sealed class ScreenTabViewModelFactory : IScreenTabViewModelFactory
    {
        private readonly IPresentationScreenTabViewModelFactory _presentationScreenTabViewModelFactory;

        private readonly IParametersScreenTabViewModelFactory _parametersScreenTabViewModelFactory;

        private readonly IBlockRelationsScreenTabViewModelFactory _blockRelationsScreenTabViewModelFactory;

        public ScreenTabViewModelFactory(IPresentationScreenTabViewModelFactory presentationScreenTabViewModelFactory,
            IParametersScreenTabViewModelFactory parametersScreenTabViewModelFactory,
            IBlockRelationsScreenTabViewModelFactory blockRelationsScreenTabViewModelFactory)
        {
            _presentationScreenTabViewModelFactory = presentationScreenTabViewModelFactory;
            _parametersScreenTabViewModelFactory = parametersScreenTabViewModelFactory;
            _blockRelationsScreenTabViewModelFactory = blockRelationsScreenTabViewModelFactory;
        }

        /// <summary>
        /// Each Create method is a one-line pass-through, so construction and lifetime follow the
        /// injected factory.
        /// </summary>
        public PresentationScreenTabViewModel CreatePresentation(ScreenViewModel parent)
        {
            return _presentationScreenTabViewModelFactory.Create(parent);
        }

        public ParametersScreenTabViewModel CreateParameters(ScreenViewModel parent)
        {
            return _parametersScreenTabViewModelFactory.Create(parent);
        }

        public BlockRelationsScreenTabViewModel CreateBlockRelations(ScreenViewModel parent)
        {
            return _blockRelationsScreenTabViewModelFactory.Create(parent);
        }
    }
}
