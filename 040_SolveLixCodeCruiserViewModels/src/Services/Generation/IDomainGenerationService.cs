/*
 * Declares operations that build or repair generated module content: data queries, screens and
 * their blocks, chart bindings, wizards with their pages, and screen actions. Every member but
 * CreateScreenContent returns void, so any other result can reach callers only through changes to
 * the objects passed in or to state the implementation holds.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Services.Generation
{
    public interface IDomainGenerationService
    {
        void EnsureGeneratedBlockRelations(Screen screen);
        void NormalizeImportedDomain(Module module);
        /// <summary>
        /// This overload takes the concrete ChartScreenBlock and the next takes any
        /// IChartLikeScreenBlock; the fully qualified names there resolve to the same namespaces
        /// the usings import.
        /// </summary>
        void RepairChartScreenBlockBindings(IDataSource dataSource, ChartScreenBlock chartBlock, IDataTypeManager typeManager);
        void RepairChartScreenBlockBindings(
            SolveLix.CodeCruiser.Data.Contracts.Screens.IDataSource dataSource,
            SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock,
            SolveLix.DatatypeSystem.Contracts.IDataTypeManager typeManager);
        void PopulateChartLikeScreenBlock(
            SolveLix.CodeCruiser.Data.Contracts.Screens.IDataSource dataQuery,
            SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock,
            SolveLix.DatatypeSystem.Contracts.IDataTypeManager typeManager);
        void CreateDataQueries(Module module);
        void CreateScreens(Module module);
        void CreateWizards(Module module);
        void PopulateWizardPages(Module module, Wizard wizard);
        void RepairEmptyUserManagementWizards(Module module);
        /// <summary>
        /// Returns the screen item built for a data query, the kind of value CreateScreenActions
        /// takes as its screenItem argument.
        /// </summary>
        IScreenItem CreateScreenContent(IDataSource dataQuery, Module module);
        void RestoreStandardLayoutForDetailsScreenBlock(DetailsScreenBlock detailsScreenBlock);
        void CreateScreenActions(Module module, IDataSource dataQuery, IScreenItem screenItem);
        void PopulateTabScreenBlock(IDataSource dataQuery, DetailsScreenBlock tabDetailsScreenBlock);
        /// <summary>
        /// Overloaded by block type, so the compiler picks the details or grid version from the
        /// argument's static type.
        /// </summary>
        void PopulateTabScreenBlock(IDataSource dataQuery, GridScreenBlock tabGridScreenBlock);
        void PopulateDetailsScreenBlock(IDataSource dataQuery, DetailsScreenBlock detailsScreenBlock, bool hasSecondary);
    }
}
