/*
 * Registers a large set of factories, dialog and pane objects, and solution services with a
 * Microsoft.Extensions.DependencyInjection service collection, and also sets two static icon
 * groups on BaseTreeViewModel. Nothing is constructed here; the container builds each object on
 * first request, as Transient (a new object per resolution) or Singleton (one object per root
 * provider). Several concrete singletons are registered once by their own type, and then their
 * interfaces are added as factory lambdas that resolve that concrete type, so every interface of
 * one class hands out the same object and shares its state. Some service types are registered more
 * than once. A consumer that asks for IEnumerable<T> gets every entry in registration order, and a
 * single resolve of T gets the last entry.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.ViewModels.Build;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Relations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.Windows.Contracts.Services;
using SolveLix.CodeCruiser.ViewModels.Services;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.CodeCruiser.Windows.Contracts.Views;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.CodeCruiser.ViewModels.Dialogs.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator;
using SolveLix.CodeCruiser.ViewModels.Panes;
using SolveLix.CodeCruiser.ViewModels.Services.ExceptionJournal;
using SolveLix.CodeCruiser.ViewModels.Services.Import;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.CodeCruiser.ViewModels.TreeView.Context;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.ViewModels.TreeView.Context;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// A static extension class whose only job is to fill an IServiceCollection. It keeps no state
    /// of its own; the single method below writes the static fields of BaseTreeViewModel as a side
    /// effect.
    /// </summary>
    public static class CodeCruiserViewModelsDependencyExtensions
    {
        /// <summary>
        /// Adds descriptors in one pass and returns nothing, so callers use it while building the
        /// collection, before the provider is created. Registration order matters only where a
        /// service type appears more than once: the later descriptor wins for a single resolve, and
        /// all of them are enumerated in order. Calling the method twice would add every descriptor
        /// again. IEnumerable consumers would then see doubled entries, and
        /// interface-plus-implementation singletons would gain a second instance.
        /// </summary>
        public static void AddCodeCruiserViewModelsDependencies(this IServiceCollection services)
        {               
            // The tree's icons and their glyphs come from the explorer image groups.
            BaseTreeViewModel.IconImageGroup = ImageGroups.Explorer;
            // These are static assignments, so they take effect as soon as this method runs, not
            // when the container is built. They are shared by every BaseTreeViewModel in the
            // process. Running the method again only reassigns the same two values.
            BaseTreeViewModel.IconGlyphImageGroup = ImageGroups.ExplorerGlyphs;

            // Transient factories: each constructor injection or GetRequiredService call gets a
            // new factory object. Two consumers never share a factory instance, so any state a
            // factory might hold stays local to its consumer.
            services.Add(new ServiceDescriptor(typeof(IActionImplementationParametersViewModelFactory), typeof(ActionImplementationParametersViewModelFactory), ServiceLifetime.Transient)); 
            // ITreeViewModelFactory<T> is registered as a closed generic, one line per view model
            // type. The container matches the exact closed type, so a consumer asking for
            // ITreeViewModelFactory<X> needs a line for X. Without one, GetRequiredService or
            // constructor injection throws InvalidOperationException at resolution time, not here.
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ActionImplementationParameterViewModel>), typeof(ActionImplementationParameterViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IActionImplementationServiceAreaViewModelFactory), typeof(ActionImplementationServiceAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IActionTypeFolderAreaViewModelFactory), typeof(ActionTypeFolderAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ActionTypeFolderViewModel>), typeof(ActionTypeFolderViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IAgentAreaViewModelFactory), typeof(AgentAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<AgentDefinitionViewModel>), typeof(AgentDefinitionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IAgentDesignerAreaFactory), typeof(AgentDesignerAreaFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IAiChatViewModelFactory), typeof(AiChatViewModelFactory), ServiceLifetime.Transient)); 
            // Singleton lifetime: resolving IAiModelsDialogViewModelFactory twice from the root
            // provider returns the same object both times. Any transient dependency it takes in
            // its constructor is created once and kept for the provider's lifetime.
            services.Add(new ServiceDescriptor(typeof(IAiModelsDialogViewModelFactory), typeof(AiModelsDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<AzureConnectionViewModel>), typeof(AzureConnectionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<BlockRegionFieldsFolderViewModel>), typeof(BlockRegionFieldsFolderViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<BlockRegionPropertyViewModel>), typeof(BlockRegionPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<BlockRegionViewModel>), typeof(BlockRegionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IBlockRelationDialogViewModelFactory), typeof(BlockRelationDialogViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IBlockRelationsScreenTabViewModelFactory), typeof(BlockRelationsScreenTabViewModelFactory), ServiceLifetime.Transient)); 
            // Singleton, like the other dialog factories marked Singleton below; the same object
            // serves every consumer.
            services.Add(new ServiceDescriptor(typeof(IBuildDialogViewModelFactory), typeof(BuildDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ChangeStatusActionViewModel>), typeof(ChangeStatusActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ChartScreenBlockSeriesViewModel>), typeof(ChartScreenBlockSeriesViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ChartScreenBlockViewModel>), typeof(ChartScreenBlockViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ICleanUpDialogViewModelFactory), typeof(CleanUpDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ClientActionImplementationServiceViewModel>), typeof(ClientActionImplementationServiceViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ClientActionImplementationViewModel>), typeof(ClientActionImplementationViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ClientGlobalContextViewModel>), typeof(ClientGlobalContextViewModelFactory), ServiceLifetime.Transient)); 
            // The concrete manager is the singleton that owns the instance. The
            // ISelectedItemManager line below and the ISolutionObserver entry further down both
            // resolve this registration instead of constructing their own.
            services.Add(new ServiceDescriptor(typeof(CodeCruiserSelectedItemManager), typeof(CodeCruiserSelectedItemManager), ServiceLifetime.Singleton)); 
            // The factory lambda forwards to the concrete singleton, so ISelectedItemManager and
            // CodeCruiserSelectedItemManager are one object. Registering it as interface-to-type
            // would build a second manager with separate selection state.
            services.Add(new ServiceDescriptor(typeof(ISelectedItemManager), p => p.GetRequiredService<CodeCruiserSelectedItemManager>(), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ComputedDataQueryPropertyViewModel>), typeof(ComputedDataQueryPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ControlViewModel>), typeof(ControlViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ICreateWizardDialogViewModelFactory), typeof(CreateWizardDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<CustomClientActionViewModel>), typeof(CustomClientActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<CustomServerActionViewModel>), typeof(CustomServerActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ICustomTypeAreaViewModelFactory), typeof(CustomTypeAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<CustomTypePropertyViewModel>), typeof(CustomTypePropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<CustomTypeViewModel>), typeof(CustomTypeViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DashboardScreenBlockViewModel>), typeof(DashboardScreenBlockViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDatabaseConnectionPageViewModelFactory), typeof(DatabaseConnectionPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DatabaseConnectionViewModel>), typeof(DatabaseConnectionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDatabasePlatformSettingsPageViewModelFactory), typeof(DatabasePlatformSettingsPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDatabaseScriptTabViewModelFactory), typeof(DatabaseScriptTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDataObjectTabViewModelFactory), typeof(DataObjectTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DataObjectViewModel>), typeof(DataObjectViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDataQueryViewModelAreaFactory), typeof(DataQueryViewModelAreaFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DataQueryViewModel>), typeof(DataQueryViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDataSourcePropertySelectorDialogViewModelFactory), typeof(DataSourcePropertySelectorDialogViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IDefaultValuesWizardTabViewModelFactory), typeof(DefaultValuesWizardTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DeleteEntityActionViewModel>), typeof(DeleteEntityActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DetailsScreenBlockPropertyViewModel>), typeof(DetailsScreenBlockPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DetailsScreenBlockViewModel>), typeof(DetailsScreenBlockViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DomainEntityGroupViewModel>), typeof(DomainEntityGroupViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<DomainFieldGroupViewModel>), typeof(DomainFieldGroupViewModelFactory), ServiceLifetime.Transient)); 
            // One DomainGenerationService, taken by its concrete type (036) and by its interface (011 MCP).
            services.Add(new ServiceDescriptor(typeof(DomainGenerationService), typeof(DomainGenerationService), ServiceLifetime.Singleton)); 
            // The generic AddSingleton factory overload behaves like the descriptor form used
            // elsewhere. Because the lambda resolves the concrete registration, both types return
            // one instance.
            services.AddSingleton<IDomainGenerationService>(p => p.GetRequiredService<DomainGenerationService>());
            services.Add(new ServiceDescriptor(typeof(IEnumTypeAreaViewModelFactory), typeof(EnumTypeAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<EnumTypeValueViewModel>), typeof(EnumTypeValueViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<EnumTypeViewModel>), typeof(EnumTypeViewModelFactory), ServiceLifetime.Transient)); 
            // The export, build and custom-code dialog factories that follow are singletons,
            // created once per root provider and reused for every export or extract request.
            services.Add(new ServiceDescriptor(typeof(IExportAndBuildViewModelFactory), typeof(ExportAndBuildViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IExportLocalDialogViewModelFactory), typeof(ExportLocalDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IExportRemoteDialogViewModelFactory), typeof(ExportRemoteDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ExternalSourceDataObjectViewModel>), typeof(ExternalSourceDataObjectViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IExtractCustomCodeConfirmationDialogViewModelFactory), typeof(ExtractCustomCodeConfirmationDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IExtractCustomCodeDialogViewModelFactory), typeof(ExtractCustomCodeDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IFieldsDataObjectTabViewModelFactory), typeof(FieldsDataObjectTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IFieldsDataSourceViewModelFactory), typeof(FieldsDataSourceViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<FileStorageViewModel>), typeof(FileStorageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IFilterDataQueryViewModelFactory), typeof(FilterDataQueryViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<FinishWizardPageViewModel>), typeof(FinishWizardPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IGenerateWizardDialogViewModelFactory), typeof(GenerateWizardDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IGlobalContextAreaViewModelFactory), typeof(GlobalContextAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<GlobalContextPropertyViewModel>), typeof(GlobalContextPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IGlobalPermissionsAreaViewModelFactory), typeof(GlobalPermissionsAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<GlobalPermissionsViewModel>), typeof(GlobalPermissionsViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<GridLayoutViewModel>), typeof(GridLayoutViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<GridScreenBlockPropertyViewModel>), typeof(GridScreenBlockPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<GridScreenBlockViewModel>), typeof(GridScreenBlockViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IImportProcessPageViewModelFactory), typeof(ImportProcessPageViewModelFactory), ServiceLifetime.Transient)); 
            // The import wizard context factory is a singleton, while the page, process and
            // settings page factories around it are transient and are rebuilt on each resolution.
            services.Add(new ServiceDescriptor(typeof(IImportWizardContextFactory), typeof(ImportWizardContextFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IImportWizardPageFactory), typeof(ImportWizardPageFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IInputsViewModelFactory), typeof(InputsViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ILoadAndCompareProcessPageViewModelFactory), typeof(LoadAndCompareProcessPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ILoadAndCompareSettingsPageViewModelFactory), typeof(LoadAndCompareSettingsPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ModuleViewModel>), typeof(ModuleViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<NavigationToChildDataObjectPropertyViewModel>), typeof(NavigationToChildDataObjectPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<NavigationToParentDataObjectPropertyViewModel>), typeof(NavigationToParentDataObjectPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(INewSolutionPropertiesPageViewModelFactory), typeof(NewSolutionPropertiesPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<NotifierViewModel>), typeof(NotifierViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<OpenReportsActionViewModel>), typeof(OpenReportsActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IPagesWizardTabViewModelFactory), typeof(PagesWizardTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IParametersScreenTabViewModelFactory), typeof(ParametersScreenTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IParametersWizardTabViewModelFactory), typeof(ParametersWizardTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<PathDataQueryPropertyViewModel>), typeof(PathDataQueryPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<PlainDataObjectPropertyViewModel>), typeof(PlainDataObjectPropertyViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<PlainExternalSourceDataObjectPropertyViewModel>), typeof(PlainExternalSourceDataObjectPropertyViewModelFactory), ServiceLifetime.Transient)); 
            // The AI-driven import and solution-properties pages each get their own transient
            // factory, so each resolution yields a fresh factory.
            services.Add(new ServiceDescriptor(typeof(IPoweredByAiImportProcessViewModelFactory), typeof(PoweredByAiImportProcessViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IPoweredByAiSolutionPropertiesPageViewModelFactory), typeof(PoweredByAiSolutionPropertiesPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IPresentationScreenTabViewModelFactory), typeof(PresentationScreenTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IPreviewDialogViewModelFactory), typeof(PreviewDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IPreviewResultDialogViewModelFactory), typeof(PreviewResultDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<PropertyControlViewModel>), typeof(PropertyControlViewModelFactory), ServiceLifetime.Transient)); 
            // One PropertyGridProvider is shared by every consumer of IPropertyGridProvider for
            // the provider's lifetime.
            services.Add(new ServiceDescriptor(typeof(IPropertyGridProvider), typeof(PropertyGridProvider), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<RefreshActionViewModel>), typeof(RefreshActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IRelationsDataObjectTabViewModelFactory), typeof(RelationsDataObjectTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<RelationViewModel>), typeof(RelationViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ReportActionViewModel>), typeof(ReportActionViewModelFactory), ServiceLifetime.Transient)); 
            // Singleton, so the resource manager dialog factory resolved by different consumers is
            // the same object.
            services.Add(new ServiceDescriptor(typeof(IResourceManagerDialogViewModelFactory), typeof(ResourceManagerDialogViewModelFactory), ServiceLifetime.Singleton)); 
            services.Add(new ServiceDescriptor(typeof(IResultMessagesPageViewModelFactory), typeof(ResultMessagesPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ScreenBlockRelationViewModel>), typeof(ScreenBlockRelationViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ScreenGroupViewModel>), typeof(ScreenGroupViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ScreenParameterViewModel>), typeof(ScreenParameterViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IScreensScreenGroupTabViewModelFactory), typeof(ScreensScreenGroupTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IScreenTabViewModelFactory), typeof(ScreenTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ScreenViewModel>), typeof(ScreenViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ISelectObjectsPageViewModelFactory), typeof(SelectObjectsPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ISelectRelationsPageViewModelFactory), typeof(SelectRelationsPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ServerActionImplementationServiceViewModel>), typeof(ServerActionImplementationServiceViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ServerActionImplementationViewModel>), typeof(ServerActionImplementationViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ServerGlobalContextViewModel>), typeof(ServerGlobalContextViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ISettingsViewModelFactory), typeof(SettingsViewModelFactory), ServiceLifetime.Singleton)); 
            // Only one ISettingsPanel implementation is registered in this method, as Transient. A
            // consumer taking IEnumerable<ISettingsPanel> gets one entry from here, and it is a
            // new GeneralSettingsPanelViewModel on each resolution. Further panels registered
            // under the same service type would be enumerated after it in registration order.
            services.Add(new ServiceDescriptor(typeof(Dialogs.Settings.ISettingsPanel), typeof(Dialogs.Settings.GeneralSettingsPanelViewModel), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ISignInDialogViewModelFactory), typeof(SignInDialogViewModelFactory), ServiceLifetime.Transient)); 
            // A singleton factory module: one SolutionMapTreeViewModelFactoryModule instance
            // serves every resolve of ITreeViewModelFactoryModule.
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactoryModule), typeof(SolutionMapTreeViewModelFactoryModule), ServiceLifetime.Singleton)); 
            // This transient factory is what the solution-map singleton registration further down
            // calls Create on.
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<SolutionMapViewModel>), typeof(SolutionMapViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<SolutionViewModel>), typeof(SolutionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<SplitContainerViewModel>), typeof(SplitContainerViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<SplitPanel1ViewModel>), typeof(SplitPanel1ViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<SplitPanel2ViewModel>), typeof(SplitPanel2ViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IStepWizardPageAreaViewModelFactory), typeof(StepWizardPageAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<StepWizardPageViewModel>), typeof(StepWizardPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ISystemMapAreaViewModelFactory), typeof(SystemMapAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<SystemPermissionViewModel>), typeof(SystemPermissionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<TabLayoutViewModel>), typeof(TabLayoutViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<TabViewModel>), typeof(TabViewModelFactory), ServiceLifetime.Transient)); 
            // Transient, so each consumer of the remove-confirmation service factory receives its
            // own factory.
            services.Add(new ServiceDescriptor(typeof(ITreeItemViewModelRemoveConfirmationServiceFactory), typeof(TreeItemViewModelRemoveConfirmationServiceFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITypesAreaViewModelFactory), typeof(TypesAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<UserGlobalPermissionViewModel>), typeof(UserGlobalPermissionViewModelFactory), ServiceLifetime.Transient)); 
            // The user-management service factory is transient, like most factories in this block.
            services.Add(new ServiceDescriptor(typeof(IUserManagementServiceFactory), typeof(UserManagementServiceFactory), ServiceLifetime.Transient));
            // ValidationViewModel is registered by its concrete type as the owning singleton, so
            // the logger line below can forward to it.
            services.Add(new ServiceDescriptor(typeof(ValidationViewModel), typeof(ValidationViewModel), ServiceLifetime.Singleton));
            // Forwarding makes IDefaultTreeViewLogger and ValidationViewModel the same object.
            // Whatever is written through the logger interface lives in the one
            // ValidationViewModel instance that its own consumers see.
            services.Add(new ServiceDescriptor(typeof(IDefaultTreeViewLogger), p => p.GetRequiredService<ValidationViewModel>(), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<ValueFormattingViewModel>), typeof(ValueFormattingViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<WelcomeWizardPageViewModel>), typeof(WelcomeWizardPageViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IWizardActionDefaultsDialogViewModelFactory), typeof(WizardActionDefaultsDialogViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<WizardActionViewModel>), typeof(WizardActionViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IWizardPageFinishEditorViewModelFactory), typeof(WizardPageFinishEditorViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<WizardPagesGroupViewModel>), typeof(WizardPagesGroupViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IWizardPageWelcomeEditorViewModelFactory), typeof(WizardPageWelcomeEditorViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<WizardParameterViewModel>), typeof(WizardParameterViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IWizardTabViewModelFactory), typeof(WizardTabViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<WizardViewModel>), typeof(WizardViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(IWorkflowAreaViewModelFactory), typeof(WorkflowAreaViewModelFactory), ServiceLifetime.Transient)); 
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<WorkflowDefinitionViewModel>), typeof(WorkflowDefinitionViewModelFactory), ServiceLifetime.Transient)); 
            // In this block the order of the lines carries no meaning for resolution unless a
            // service type appears twice. If it does, a single resolve returns the later line.
            services.Add(new ServiceDescriptor(typeof(IWorkflowDesignerAreaFactory), typeof(WorkflowDesignerAreaFactory), ServiceLifetime.Transient)); 

            // The workspace and what it shows: one solution map, which is also the resolver every
            // service looks tree items up in, and the panes that follow the solution and the selection.
            services.AddSingleton(p => p.GetRequiredService<ITreeViewModelFactory<SolutionMapViewModel>>().Create());
            // The singleton lambda just above resolves the transient SolutionMapViewModel factory
            // and calls Create once, on first request; every later request reuses that map. This
            // line forwards ITreeItemViewModelResolver to the same instance, so lookups search the
            // one map every SolutionMapViewModel consumer holds.
            services.AddSingleton<ITreeItemViewModelResolver>(p => p.GetRequiredService<SolutionMapViewModel>());
            // SolutionService is registered once by its concrete type. The next three lines expose
            // it through three interfaces.
            services.AddSingleton<SolutionService>();
            // IViewModelSolutionService, IViewModelSolutionServiceContext and ISolutionService all
            // forward to the single SolutionService. State changed through one interface is
            // visible through the other two because there is only one object.
            services.AddSingleton<IViewModelSolutionService>(p => p.GetRequiredService<SolutionService>());
            services.AddSingleton<IViewModelSolutionServiceContext>(p => p.GetRequiredService<SolutionService>());
            services.AddSingleton<ISolutionService>(p => p.GetRequiredService<SolutionService>());
            // The workspace is a concrete singleton and IWorkspaceViewModel forwards to it. The
            // Lazy<IAiChatViewModel> registration near the end also reads from this instance.
            services.AddSingleton<WorkspaceViewModel>();
            services.AddSingleton<IWorkspaceViewModel>(p => p.GetRequiredService<WorkspaceViewModel>());
            // The two explorers and the document panes are registered only by concrete type, so
            // consumers must request them by class. The observer entries below reuse these same
            // instances.
            services.AddSingleton<PropertiesExplorerViewModel>();
            services.AddSingleton<DependenciesExplorerViewModel>();
            services.AddSingleton<DocumentPanesViewModel>();
            // Four ISelectedItemObserver entries, each forwarding to an existing singleton.
            // IEnumerable<ISelectedItemObserver> yields the map, properties explorer, dependencies
            // explorer and document panes in that order. A single resolve of ISelectedItemObserver
            // returns only DocumentPanesViewModel, the last one.
            services.AddSingleton<ISelectedItemObserver>(p => p.GetRequiredService<SolutionMapViewModel>());
            services.AddSingleton<ISelectedItemObserver>(p => p.GetRequiredService<PropertiesExplorerViewModel>());
            services.AddSingleton<ISelectedItemObserver>(p => p.GetRequiredService<DependenciesExplorerViewModel>());
            services.AddSingleton<ISelectedItemObserver>(p => p.GetRequiredService<DocumentPanesViewModel>());
            // The map and the two explorers are added as observers by the workspace itself.
            services.AddSingleton<ISolutionObserver>(p => p.GetRequiredService<DocumentPanesViewModel>());
            // ISolutionObserver has three entries in this order: document panes, the selected-item
            // manager from the top of the method, and the export settings service below. A single
            // resolve returns the export settings service. Each entry forwards, so no observer is
            // a second copy of its singleton.
            services.AddSingleton<ISolutionObserver>(p => p.GetRequiredService<CodeCruiserSelectedItemManager>());
            // The export settings service is registered by concrete type first, so both the
            // settings interface and its ISolutionObserver entry can point to this one instance.
            services.AddSingleton<SolutionExportSettingsService>();
            services.AddSingleton<ISolutionExportSettingsService>(p => p.GetRequiredService<SolutionExportSettingsService>());
            // Forwarding here means the object that tracks solution changes is the same one that
            // ISolutionExportSettingsService consumers read from.
            services.AddSingleton<ISolutionObserver>(p => p.GetRequiredService<SolutionExportSettingsService>());
            // Interface-to-implementation singletons like this one are created by the container on
            // first resolve. They are reachable only through the interface, because the concrete
            // class is not registered, so resolving SolutionLayoutService directly would fail.
            services.AddSingleton<ISolutionLayoutService, SolutionLayoutService>();
            services.AddSingleton<IAddChildrenService, SolutionAddChildrenService>();
            // The wizard generator and wizard page editor factory are singletons shared by all
            // consumers, unlike the transient wizard factories above.
            services.AddSingleton<IWizardGenerator, WizardGenerator>();
            services.AddSingleton<IWizardPageEditorsViewModelFactory, WizardPageEditorsViewModelFactory>();
            services.AddSingleton<IControlPropertiesViewModelService, ControlPropertiesViewModelService>();
            // One ThemeService instance serves every IThemeService consumer.
            services.AddSingleton<IThemeService, ThemeService>();
            // Eight ITreeContextCommandProvider entries, each with its own implementation type, so
            // each is a separate singleton. IEnumerable<ITreeContextCommandProvider> lists the
            // common provider first, then module, entity, query, screen, wizard, workflow and
            // agent providers. A single resolve returns only the agent provider.
            services.AddSingleton<ITreeContextCommandProvider, CommonTreeContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, ModuleTreeAiContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, EntityTreeAiContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, QueryTreeAiContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, ScreenTreeAiContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, WizardTreeAiContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, WorkflowTreeAiContextCommandProvider>();
            services.AddSingleton<ITreeContextCommandProvider, AgentTreeAiContextCommandProvider>();
            // The AI chat prompt launcher is a plain interface-to-type singleton.
            services.AddSingleton<IAiChatPromptLauncher, AiChatPromptLauncher>();
            // Registered as a singleton Lazy, so resolving it does not construct
            // WorkspaceViewModel. The workspace is resolved and its AiChat property read only on
            // the first access to Value. Lazy then caches that value, so later reads return the
            // same chat object even if AiChat is reassigned.
            services.AddSingleton(p => new Lazy<IAiChatViewModel>(() => p.GetRequiredService<WorkspaceViewModel>().AiChat));
            // The import service and import wizard factory are singletons and are reachable only
            // through their interfaces.
            services.AddSingleton<IImportService, ImportService>();
            services.AddSingleton<IImportWizardFactory, ImportWizardFactory>();
            // One LocalizationService instance serves all ILocalizationService consumers.
            services.AddSingleton<ILocalizationService, LocalizationService>();
            // ExceptionJournalService is the owning singleton. The next two lines expose it as
            // both IExceptionJournalService and IExceptionLogService.
            services.AddSingleton<ExceptionJournalService>();
            services.AddSingleton<IExceptionJournalService>(p => p.GetRequiredService<ExceptionJournalService>());
            // Both interfaces forward to the same instance, so exceptions logged through
            // IExceptionLogService land in the same object that IExceptionJournalService consumers
            // read.
            services.AddSingleton<IExceptionLogService>(p => p.GetRequiredService<ExceptionJournalService>());
        }
    }
}
