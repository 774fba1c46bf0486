/*
 * Builds each page view model of the import wizard by forwarding to one injected factory per page
 * type, so callers need only this one interface to get any page. The constructor stores the eleven
 * page factories in get-only properties. Every Create method makes a single call to the matching
 * factory and returns its result unchanged. Nothing here decides which pages appear or in what
 * order: each page later filters itself through GetIsVisible by wizard type, so this factory hands
 * out classic and AI-powered pages alike.
 */
using System.Runtime.CompilerServices;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Implements a factory for import wizard's pages.
    /// </summary>
    [ResolveDependency(typeof(ImportWizardPageFactory), typeof(IImportWizardPageFactory))]
    public sealed class ImportWizardPageFactory : IImportWizardPageFactory
    {
        #region Private properties

        /// <summary>
        /// Each of these properties is set once by the constructor and never reassigned, so the set
        /// of page factories is fixed for the life of this object.
        /// </summary>
        private INewSolutionPropertiesPageViewModelFactory newSolutionPropertiesPageViewModelFactory { get; }

        private IDatabaseConnectionPageViewModelFactory databaseConnectionPageViewModelFactory { get; }

        private IDatabasePlatformSettingsPageViewModelFactory databasePlatformSettingsPageViewModelFactory { get; }

        private ILoadAndCompareSettingsPageViewModelFactory loadAndCompareSettingsPageViewModelFactory { get; }

        private ILoadAndCompareProcessPageViewModelFactory loadAndCompareProcessPageViewModelFactory { get; }

        private ISelectObjectsPageViewModelFactory selectObjectsPageViewModelFactory { get; }

        private ISelectRelationsPageViewModelFactory selectRelationsPageViewModelFactory { get; }

        private IImportProcessPageViewModelFactory importProcessPageViewModelFactory { get; }

        private IResultMessagesPageViewModelFactory resultMessagesPageViewModelFactory { get; }

        private IPoweredByAiSolutionPropertiesPageViewModelFactory poweredByAiSolutionPropertiesPageViewModelFactory { get; }

        private IPoweredByAiImportProcessViewModelFactory poweredByAiImportProcessViewModelFactory { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// INit new instance of ImportWizardPageFactory.
        /// </summary>
        public ImportWizardPageFactory(INewSolutionPropertiesPageViewModelFactory newSolutionPropertiesPageViewModelFactory, IDatabaseConnectionPageViewModelFactory databaseConnectionPageViewModelFactory, IDatabasePlatformSettingsPageViewModelFactory databasePlatformSettingsPageViewModelFactory, ILoadAndCompareSettingsPageViewModelFactory loadAndCompareSettingsPageViewModelFactory, ILoadAndCompareProcessPageViewModelFactory loadAndCompareProcessPageViewModelFactory, ISelectObjectsPageViewModelFactory selectObjectsPageViewModelFactory, ISelectRelationsPageViewModelFactory selectRelationsPageViewModelFactory, IImportProcessPageViewModelFactory importProcessPageViewModelFactory, IResultMessagesPageViewModelFactory resultMessagesPageViewModelFactory, IPoweredByAiSolutionPropertiesPageViewModelFactory poweredByAiSolutionPropertiesPageViewModelFactory, IPoweredByAiImportProcessViewModelFactory poweredByAiImportProcessViewModelFactory)
        {
            // Arguments are stored without null checks; a null factory goes unnoticed here and
            // only fails with a NullReferenceException when its Create method is first called.
            this.newSolutionPropertiesPageViewModelFactory = newSolutionPropertiesPageViewModelFactory;
            this.databaseConnectionPageViewModelFactory = databaseConnectionPageViewModelFactory;
            this.databasePlatformSettingsPageViewModelFactory = databasePlatformSettingsPageViewModelFactory;
            this.loadAndCompareSettingsPageViewModelFactory = loadAndCompareSettingsPageViewModelFactory;
            this.loadAndCompareProcessPageViewModelFactory = loadAndCompareProcessPageViewModelFactory;
            this.selectObjectsPageViewModelFactory = selectObjectsPageViewModelFactory;
            this.selectRelationsPageViewModelFactory = selectRelationsPageViewModelFactory;
            this.importProcessPageViewModelFactory = importProcessPageViewModelFactory;
            this.resultMessagesPageViewModelFactory = resultMessagesPageViewModelFactory;
            this.poweredByAiSolutionPropertiesPageViewModelFactory = poweredByAiSolutionPropertiesPageViewModelFactory;
            this.poweredByAiImportProcessViewModelFactory = poweredByAiImportProcessViewModelFactory;
        }

        #endregion

        #region IImportWizardPageFactory implementation

        /// <summary>
        /// Returns NewSolutionPropertiesPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public NewSolutionPropertiesPageViewModel CreateNewSolutionProperties()
        {
            // Whether repeated calls yield a fresh page or a shared one depends entirely on the
            // injected factory; this method adds no caching of its own.
            return newSolutionPropertiesPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns PoweredByAiSolutionPropertiesPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public PoweredByAiSolutionPropertiesPageViewModel CreatePoweredByAiSolution()
        {
            // Adding a page type takes four matching edits here: a property, a constructor
            // parameter, its assignment and a Create method, since each Create method maps
            // one-to-one onto a single field.
            return poweredByAiSolutionPropertiesPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns PoweredByAiImportProcessViewModel object.
        /// </summary>
        /// <returns></returns>
        public PoweredByAiImportProcessViewModel CreatePoweredByAiImportProcess()
        {
            return poweredByAiImportProcessViewModelFactory.Create();
        }

        /// <summary>
        /// Returns DatabaseConnectionPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public DatabaseConnectionPageViewModel CreateDatabaseConnection()
        {
            return databaseConnectionPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns DatabasePlatformSettingsPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public DatabasePlatformSettingsPageViewModel CreateDatabasePlatformSettings()
        {
            return databasePlatformSettingsPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns LoadAndCompareSettingsPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public LoadAndCompareSettingsPageViewModel CreateLoadAndCompareSettings()
        {
            // The settings page edits ImportManager.Settings flags in place on the wizard context,
            // and the load-and-compare page reads those same flags, so both pages only cooperate
            // when they share one context.
            return loadAndCompareSettingsPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns LoadAndCompareProcessPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public LoadAndCompareProcessPageViewModel CreateLoadAndCompareProcess()
        {
            // The returned page begins its load-and-compare run in Shown when reached with
            // WizardNavigation.Next, and blocks leaving through CanLeave until that run ends.
            return loadAndCompareProcessPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns SelectObjectsPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public SelectObjectsPageViewModel CreateSelectObjects()
        {
            // Like the other Create methods, any exception thrown by the injected factory passes
            // straight to the caller.
            return selectObjectsPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns SelectRelationsPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public SelectRelationsPageViewModel CreateSelectRelations()
        {
            return selectRelationsPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns ImportProcessPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public ImportProcessPageViewModel CreateImportProcess()
        {
            // The returned page syncs objects and runs cleanup when reached moving forward, and
            // keeps the user on it until that background work completes.
            return importProcessPageViewModelFactory.Create();
        }

        /// <summary>
        /// Returns ResultMessagesPageViewModel object.
        /// </summary>
        /// <returns></returns>
        public ResultMessagesPageViewModel CreateResultMessages()
        {
            // No Create method shares a page factory with another, so replacing one injected
            // factory changes only the page type it returns.
            return resultMessagesPageViewModelFactory.Create();
        }

        #endregion
    }
}
