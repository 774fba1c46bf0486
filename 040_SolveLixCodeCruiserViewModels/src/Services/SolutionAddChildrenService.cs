/*
 * Supplies the "add new" entries offered for each kind of child in the solution tree, and builds
 * the models those entries create. GetSubItems picks the entries from the requested view model
 * type. Each entry carries a callback that receives the parent tree item and returns a fresh
 * model. Screen and tab entries build nested layouts from small static factories for inline grid,
 * details, chart and dashboard blocks. Wizard entries first show a modal dialog through the
 * windows service, then build a Wizard from the chosen primary entity; on the generate path, the
 * wizard generator then adds pages.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Actions;
    using SolveLix.CodeCruiser.Data.Connections;
    using SolveLix.CodeCruiser.Data.Contracts.Actions;
    using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
    using SolveLix.CodeCruiser.Data.Contracts.Screens;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
    using SolveLix.CodeCruiser.Data.ScreenBlocks;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Data.Wizards;
    using SolveLix.CodeCruiser.ViewModels.Contracts;
    using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
    using SolveLix.CodeCruiser.ViewModels.Data;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator;
    using SolveLix.CodeCruiser.ViewModels.Dialogs;
    using SolveLix.Services.Contracts.Windows;
    using SolveLix.ViewModels.TreeView;
    using SolveLix.ViewModels.TreeView.AddChildren;

    /// <summary>
    /// Extends the base add-children service. The tree view model factory goes to the base class,
    /// while the other services are kept for the wizard entries.
    /// </summary>
    public sealed class SolutionAddChildrenService : SolveLix.ViewModels.Services.AddChildrenService
    {
        #region Fields

        /// <summary>
        /// Shows the create and generate wizard dialogs modally, and its result decides whether a
        /// wizard is built.
        /// </summary>
        private readonly IWindowsService windowsService;

        /// <summary>
        /// Passed to both dialog view model factories when a wizard dialog is created.
        /// </summary>
        private readonly ICodeCruiserDialogCommands dialogCommands;

        /// <summary>
        /// Adds generated pages to a new wizard, on the generate path only.
        /// </summary>
        private readonly IWizardGenerator wizardGenerator;

        /// <summary>
        /// Builds the dialog view model for an empty wizard from the dialog commands and the
        /// available data sources.
        /// </summary>
        private readonly ICreateWizardDialogViewModelFactory createWizardDialogViewModelFactory;

        /// <summary>
        /// Builds the dialog view model for a generated wizard from the same two inputs.
        /// </summary>
        private readonly IGenerateWizardDialogViewModelFactory generateWizardDialogViewModelFactory;

        #endregion

        #region Constructors and Destructors

        public SolutionAddChildrenService(ITreeViewModelFactory treeViewModelFactory, IWindowsService windowsService, ICodeCruiserDialogCommands dialogCommands, IWizardGenerator wizardGenerator, ICreateWizardDialogViewModelFactory createWizardDialogViewModelFactory, IGenerateWizardDialogViewModelFactory generateWizardDialogViewModelFactory)
            : base(treeViewModelFactory)
        {
            this.windowsService = windowsService;
            this.dialogCommands = dialogCommands;
            this.wizardGenerator = wizardGenerator;
            this.createWizardDialogViewModelFactory = createWizardDialogViewModelFactory;
            this.generateWizardDialogViewModelFactory = generateWizardDialogViewModelFactory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// These properties only expose their fields; the two dialog factories are read from their
        /// fields directly.
        /// </summary>
        private IWindowsService WindowsService => this.windowsService;

        private ICodeCruiserDialogCommands DialogCommands => this.dialogCommands;

        private IWizardGenerator WizardGenerator => this.wizardGenerator;

        #endregion

        /// <summary>
        /// Returns the entries for one child type, and an unlisted type yields nothing. Most
        /// branches end with yield break. The tab, wizard and wizard action branches fall through
        /// to later checks, which cannot match the same type.
        /// </summary>
        protected override IEnumerable<AddNewViewModel> GetSubItems(Type viewModelType, AddNewByViewModelTypeViewModel item)
        {
            #region Connections
            if (viewModelType == typeof (DatabaseConnectionViewModel))
            {
                yield return new AddNewCustomViewModel(FormatAddHeader("Database connection"), CreateDatabaseConnection);
                yield break;
            }
            #endregion

            #region DataObjects

            if (viewModelType == typeof(DataObjectViewModel))
            {
                yield return new AddNewCustomViewModel(FormatAddHeader("Entity"), CreateEntity);
                yield break;
            }

            if (viewModelType == typeof(PlainDataObjectPropertyViewModel))
            {
                yield return new AddNewCustomViewModel(FormatAddHeader("Property"), CreatePlainDataObjectProperty);
                yield break;
            }

            if (viewModelType == typeof(ExternalSourceDataObjectViewModel))
            {
                yield return new AddNewCustomViewModel(FormatAddHeader("External Source Entity"), CreateExternalSourceEntity);
                yield break;
            }

            if (viewModelType == typeof(PlainExternalSourceDataObjectPropertyViewModel))
            {
                yield return new AddNewCustomViewModel(FormatAddHeader("Property"), CreatePlainExternalSourceDataObjectProperty);
                yield break;
            }
            #endregion

            #region Screens
            if (viewModelType == typeof(ScreenViewModel))
            {
                // The base class's entry for the plain type comes first, followed by the two
                // screen templates.
                yield return GetAddNewItem(typeof(ScreenViewModel), false);
                yield return new AddNewCustomViewModel(FormatAddHeader("Default screen"), CreateDefaultScreenTemplate);
                yield return new AddNewCustomViewModel(FormatAddHeader("Dashboard screen"), CreateDashboardScreenTemplate);
                yield break;
            }

            if (viewModelType == typeof(BlockRegionViewModel))
            {
                yield return GetAddNewItem(typeof(BlockRegionViewModel), false);
                // Each lambda ignores the parent and calls the block factory anew, so every added
                // region gets its own block instance.
                yield return new AddNewCustomViewModel(FormatAddHeader("grid block"), m => CreateBlockRegion(CreateInlineGridScreenBlock));
                yield return new AddNewCustomViewModel(FormatAddHeader("details block"), m => CreateBlockRegion(CreateInlineDetailsScreenBlock));
                yield return new AddNewCustomViewModel(FormatAddHeader("chart block"), m => CreateBlockRegion(CreateInlineChartScreenBlock));
                yield return new AddNewCustomViewModel(FormatAddHeader("dashboard block"), m => CreateBlockRegion(CreateInlineDashboardScreenBlock));
                yield break;
            }

            if (viewModelType == typeof(TabViewModel))
            {
                yield return GetAddNewItem(typeof(TabViewModel), false);
                // Each tab entry wraps one block region holding the chosen kind of inline block.
                yield return new AddNewCustomViewModel(FormatAddHeader("grid tab"), _ => CreateTab(CreateInlineGridScreenBlock));
                yield return new AddNewCustomViewModel(FormatAddHeader("details tab"), _ => CreateTab(CreateInlineDetailsScreenBlock));
                yield return new AddNewCustomViewModel(FormatAddHeader("chart tab"), _ => CreateTab(CreateInlineChartScreenBlock));
                yield return new AddNewCustomViewModel(FormatAddHeader("dashboard tab"), _ => CreateTab(CreateInlineDashboardScreenBlock));
            }
            #endregion

            #region Wizards
            if (viewModelType == typeof (WizardViewModel))
            {
                // CanCreateWizard is passed with each entry. It is true only when the enclosing
                // module exposes at least one data source, so the dialog has entities to offer.
                yield return new AddNewCustomViewModel(FormatAddHeader("Empty wizard"), CreateWizardTemplate, null, CanCreateWizard);
                yield return new AddNewCustomViewModel(FormatAddHeader("Generate wizard"), GenerateWizardTemplate, null, CanCreateWizard);
            }

            if (viewModelType == typeof (WizardActionViewModel))
            {
                // These entries use plain headers with an explorer icon instead of
                // FormatAddHeader. Each one builds a WizardAction of the matching type.
                yield return new AddNewCustomViewModel("View", CreateViewWizardAction) { IconName = ImageGroups.Explorer.GetFullName("action-wizard-view") };
                yield return new AddNewCustomViewModel("Create New", CreateCreateNewWizardAction) { IconName = ImageGroups.Explorer.GetFullName("action-wizard-create-new") };
                yield return new AddNewCustomViewModel("Edit", CreateEditWizardAction) { IconName = ImageGroups.Explorer.GetFullName("action-wizard-edit") };
            }
            #endregion
        }

        private SolveLix.Data.Contracts.ITreeItemModel CreatePlainDataObjectProperty(ITreeItemViewModel parent)
        {
            // Walks up to the nearest DataObjectViewModel and lets its model create the property,
            // passing null as the argument.
            return parent.GetParent<DataObjectViewModel>(true).Model.CreatePlainProperty(null);
        }

        private SolveLix.Data.Contracts.ITreeItemModel CreateExternalSourceEntity(ITreeItemViewModel parent)
        {
            // Needs no context from the parent, so a bare ExternalSourceDataObject is returned.
            return new ExternalSourceDataObject();
        }

        private SolveLix.Data.Contracts.ITreeItemModel CreatePlainExternalSourceDataObjectProperty(ITreeItemViewModel parent)
        {
            // Same pattern as for plain entities, but the owner is the nearest
            // ExternalSourceDataObjectViewModel.
            return parent.GetParent<ExternalSourceDataObjectViewModel>(true).Model.CreatePlainProperty(null);
        }

        private SolveLix.Data.Contracts.ITreeItemModel CreateDatabaseConnection(ITreeItemViewModel parent)
        {
            // Connection settings come from the database manager of the enclosing
            // SolutionMapViewModel.
            return new DatabaseConnection(parent.GetParent<SolutionMapViewModel>(true).DatabaseManager.CreateConnectionSettings());
        }

        private SolveLix.Data.Contracts.ITreeItemModel CreateEntity(ITreeItemViewModel parent)
        {
            // The entity's settings come from the same database manager, via
            // CreateDataObjectSettings.
            return new DataObject(parent.GetParent<SolutionMapViewModel>(true).DatabaseManager.CreateDataObjectSettings());
        }

        private static SolveLix.Data.Contracts.ITreeItemModel CreateDefaultScreenTemplate(ITreeItemViewModel parent)
        {
            var screen = new Screen();
            // The cast assumes the SplitContainer item type yields a SplitContainer. If AddItem
            // returns another non-null type, the cast throws InvalidCastException.
            var content = (SplitContainer)screen.Content.AddItem(ScreenItemType.SplitContainer);
            content.Orientation = SplitContainerOrientation.Horizontal;
            // The bottom panel keeps its size and collapses. The top panel holds the grid and the
            // bottom panel holds a tab with the details block.
            content.FixedPanel = SplitContainerPanel.Panel2;
            content.CollapsingPanel = SplitContainerPanel.Panel2;
            // Resulting tree: screen, then split container, with a grid region in Panel1 and, in
            // Panel2, a tab layout holding one details tab.
            content.Panel1.Content.Children.Add(CreateBlockRegion(CreateInlineGridScreenBlock));
            var tabs = (TabLayout)content.Panel2.Content.AddItem(ScreenItemType.TabLayout);
            tabs.Children.Add(CreateTab(CreateInlineDetailsScreenBlock));

            return screen;
        }

        private static SolveLix.Data.Contracts.ITreeItemModel CreateDashboardScreenTemplate(ITreeItemViewModel parent)
        {
            // The ?. operator means a parent with no ModuleViewModel ancestor passes a null module
            // model to the authoring helper, along with the name "Dashboard".
            return DashboardScreenAuthoring.CreateMultiWidgetDashboardScreen(parent.GetParent<ModuleViewModel>(true)?.Model, "Dashboard");
        }

        private static BlockRegion CreateBlockRegion(Func<IScreenBlock> createBlock)
        {
            // Invokes the factory once per region, so regions never share a block.
            return new BlockRegion { ScreenBlock = createBlock() };
        }

        private static Tab CreateTab(Func<IScreenBlock> createBlock)
        {
            // A tab built here holds exactly one block region, made from the given factory.
            var tab = new Tab();
            tab.Content.Children.Add(CreateBlockRegion(createBlock));
            return tab;
        }

        private static IScreenBlock CreateInlineDetailsScreenBlock()
        {
            // Each inline factory starts from its block type's default configuration, then sets a
            // name and Inline. The four factories differ only in block type and name.
            var screenBlock = DetailsScreenBlock.CreateDefaultConfiguration();
            screenBlock.Name = "Inline details";
            screenBlock.Inline = true;
            return screenBlock;
        }

        private static IScreenBlock CreateInlineGridScreenBlock()
        {
            var screenBlock = GridScreenBlock.CreateDefaultConfiguration();
            screenBlock.Name = "Inline grid";
            screenBlock.Inline = true;
            return screenBlock;
        }

        private static IScreenBlock CreateInlineChartScreenBlock()
        {
            var screenBlock = ChartScreenBlock.CreateDefaultConfiguration();
            screenBlock.Name = "Inline chart";
            screenBlock.Inline = true;
            return screenBlock;
        }

        private static IScreenBlock CreateInlineDashboardScreenBlock()
        {
            var screenBlock = DashboardScreenBlock.CreateDefaultConfiguration();
            screenBlock.Name = "Inline dashboard";
            screenBlock.Inline = true;
            return screenBlock;
        }

        private static IDataSource[] GetAvailableDataEntities(ITreeItemViewModel parent)
        {
            var moduleWizard = parent.GetParent<ModuleViewModel>(true);
            // Returns the model behind each data source of the nearest module, or an empty array
            // when no ModuleViewModel is found. Example: a module with data sources Customer and
            // Order yields their two models.
            return moduleWizard != null ? moduleWizard.GetDataSources().Select(s => s.Model).ToArray() : Array.Empty<IDataSource>();
        }

        private bool CanCreateWizard(ITreeItemViewModel parent)
        {
            // True only when at least one data source is found. With no module, the empty array
            // gives false.
            return GetAvailableDataEntities(parent).Count() > 0;
        }

        private Wizard CreateWizard(CreateWizardDialogViewModel createSettings)
        {
            // The primary entity chosen in the dialog becomes the wizard's entity, and its name
            // plus "Wizard" becomes the wizard name; for example, Customer gives CustomerWizard.
            var wizard = new Wizard(createSettings.PrimaryEntity)
            {
                Name = createSettings.PrimaryEntity.Name + "Wizard",
            };
            // The welcome page is added before the finish page, so when both options are set,
            // Items holds the welcome page first.
            if (createSettings.GenerateWelcomePage)
            {
                wizard.Items.Add(CreateWelcomeWizardPage());
            }
            if (createSettings.GenerateFinishPage)
            {
                wizard.Items.Add(CreateFinishWizardPage());
            }

            return wizard;
        }

        private SolveLix.Data.Contracts.ITreeItemModel CreateWizardTemplate(ITreeItemViewModel parent)
        {
            // The dialog receives the module's data source models, built by the same lookup
            // CanCreateWizard used.
            var createSettings = createWizardDialogViewModelFactory.Create(DialogCommands, GetAvailableDataEntities(parent).ToArray());
            // Any result other than Ok returns null, and no wizard is built.
            if (WindowsService.ShowDialog(createSettings) != SolveLix.Services.Contracts.Windows.DialogResult.Ok)
            {
                return null;
            }

            return CreateWizard(createSettings);
        }

        private SolveLix.Data.Contracts.ITreeItemModel GenerateWizardTemplate(ITreeItemViewModel parent)
        {
            // Same dialog flow as the empty wizard, but with the generate dialog, whose Settings
            // drive the page generation below.
            var generateSettings = generateWizardDialogViewModelFactory.Create(DialogCommands, GetAvailableDataEntities(parent).ToArray());
            if (WindowsService.ShowDialog(generateSettings) != SolveLix.Services.Contracts.Windows.DialogResult.Ok)
            {
                return null;
            }

            // The generate dialog view model is passed where a CreateWizardDialogViewModel is
            // expected. Its welcome and finish options therefore apply before the generator runs.
            var wizard = CreateWizard(generateSettings);
            // Generation uses the dialog's Settings and the TypesManager taken from the parent's
            // Properties.
            this.WizardGenerator.GenerateWizardPages(wizard, generateSettings.Settings, parent.Properties.TypesManager);
            return wizard;
        }

        private bool CanCreateWelcomeWizardPage(ITreeItemViewModel parent)
        {
            // Only a direct WizardViewModel parent qualifies; any other parent gives false.
            var wizard = parent as WizardViewModel;
            if (wizard == null)
            {
                return false;
            }

            // Returns false once a welcome page child exists, so a second welcome page is not
            // offered.
            return !wizard.Children.OfType<WelcomeWizardPageViewModel>().Any();
        }

        private IWizardItem CreateWelcomeWizardPage(ITreeItemViewModel parent = null)
        {
            // The parent parameter is optional so CreateWizard can call this with no argument. The
            // display name comes from the application resources.
            return new WelcomeWizardPage() { DisplayName = SolveLix.CodeCruiser.Data.Legacy.Properties.AppResources.WelcomePage };
        }

        private bool CanCreateFinishWizardPage(ITreeItemViewModel parent)
        {
            var wizard = parent as WizardViewModel;
            if (wizard == null)
            {
                return false;
            }

            // Same rule as for the welcome page: no option once a finish page child exists.
            return !wizard.Children.OfType<FinishWizardPageViewModel>().Any();
        }

        private IWizardItem CreateFinishWizardPage(ITreeItemViewModel parent = null)
        {
            // Like the welcome page, this takes its display name from the resources and ignores
            // the parent.
            return new FinishWizardPage() { DisplayName = SolveLix.CodeCruiser.Data.Legacy.Properties.AppResources.FinishPage };
        }

        private static SolveLix.Data.Contracts.ITreeItemModel CreateViewWizardAction(ITreeItemViewModel parent = null)
        {
            // Each wizard action factory pairs an ActionType with a NameSuffix that matches its
            // entry header.
            return new WizardAction(ActionType.WizardView) { NameSuffix = "View" };
        }

        private static SolveLix.Data.Contracts.ITreeItemModel CreateCreateNewWizardAction(ITreeItemViewModel parent = null)
        {
            return new WizardAction(ActionType.WizardCreateNew) { NameSuffix = "CreateNew" };
        }

        private static SolveLix.Data.Contracts.ITreeItemModel CreateEditWizardAction(ITreeItemViewModel parent = null)
        {
            return new WizardAction(ActionType.WizardEdit) { NameSuffix = "Edit" };
        }
    }
}
