using System.ComponentModel.DataAnnotations;
using System.Reflection;
using CodeCruiser.Tests.Desktop;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.CodeCruiser.ViewModels.Panes;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;

namespace CodeCruiser.Tests.ViewModels;

/// <summary>
/// The project tree of an opened project, through the view models as the program registers them.
/// </summary>
public sealed class SolutionTreeTests
{
    private static IServiceProvider Services(IWindowsService windows = null)
    {
        var services = new ServiceCollection().AddViewModelParts();
        services.AddSingleton<ISettingsService, DesktopStandIns.NoSettings>();
        services.RemoveAll<ITreeViewModelFactoryModule>();
        services.AddSingleton<ITreeViewModelFactoryModule, TreeModule>();
        if (windows != null)
        {
            services.AddSingleton(windows);
        }
        return services.BuildServiceProvider();
    }

    [Fact(Skip = "blocked by WPF: the map's Solution setter builds the module tree, whose resync reads ModuleViewModel.AdvancedMode, i.e. ISettingsService.Common, a SettingsMetadata holding WPF's WindowState (PresentationFramework), so that getter cannot compile here; with AdvancedMode read as false the test passes")]
    public void OpenedProject_TreeShowsItsEntityAndField_RenameReachesTheModel()
    {
        using var folder = new TempFolder();
        var services = Services();
        var manager = services.GetRequiredService<ISolutionManager>();
        var path = folder.Combine("Shop.project");
        var settings = services.GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform).CreateConnectionSettings();
        using (var created = (Solution)manager.CreateNewSolution("Shop", settings))
        {
            var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
            var name = (PlainDataObjectProperty)customer.CreatePlainProperty("FullName");
            ((PostgreSQLFieldSettings)name.DatabaseMapping).SqlType = "character varying";
            customer.Properties.Add(name);
            created.Module.DataObjects.Add(customer);
            manager.Save(created, path, SerializationType.Json, null);
        }

        // What the solution service does once its open has reached the UI thread (a WPF
        // dispatcher): load through the solution manager, then hand the project to the map, its observer.
        var map = services.GetRequiredService<SolutionMapViewModel>();
        using var solution = (Solution)manager.Load(path, SerializationType.Json);
        map.Solution = solution;

        var module = Assert.Single(map.Children.OfType<ModuleViewModel>());
        var entity = Assert.Single(module.GetDatabaseDataObjects());
        Assert.Equal("Customer", entity.DisplayName);
        var field = Assert.Single(entity.Children.Recursive().OfType<PlainDataObjectPropertyViewModel>());
        Assert.Equal("FullName", field.DisplayName);
        Assert.Equal(DataTypeGuids.String, field.Properties.Type.Guid);
        entity.DisplayName = "Client";
        Assert.Equal("Client", Assert.Single(solution.Module.DataObjects, o => o.Guid == entity.Model.Guid).Name);
    }

    [Fact]
    public void ModuleDocument_IsTheSystemMapOfItsWorkflows()
    {
        var module = new SolveLix.CodeCruiser.Data.Module();
        var workflow = new WorkflowDefinition { Name = "LeadIntake" };
        workflow.Steps.Add(new WorkflowStep { Id = "triage", Type = WorkflowStepType.HumanTask, AgentRef = "TriageAgent", UiScreen = "LeadReview" });
        module.Workflows.Add(workflow);

        // What the document area shows for a module: its Area, through the module's DataTemplate.
        var viewModel = Services().GetRequiredService<ITreeViewModelFactory<ModuleViewModel>>().Create(module);

        var map = Assert.IsType<SystemMapAreaViewModel>(viewModel.Area);
        Assert.Equal(new[] { ("LeadIntake", "triage", "agent", "TriageAgent"), ("LeadIntake", "triage", "screen", "LeadReview") },
            map.Links.Select(l => (l.Workflow, l.StepId, l.Kind, l.Target)));
    }

    [Fact]
    public void EntityDocument_HasTheDatabaseScriptTab()
    {
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };

        // The tabs the document area shows for an entity, as its view model builds them.
        var entity = Services().GetRequiredService<ITreeViewModelFactory<DataObjectViewModel>>().Create(customer);

        Assert.Equal(new[] { "Fields", "Relations", "Database script" }, entity.Tabs.Tabs.Select(t => t.Caption));
        Assert.IsType<DatabaseScriptTabViewModel>(entity.Tabs.Tabs[2].Content);
    }

    [Fact]
    public void FieldChosenInAnOpenEntityDocument_ShowsInThePropertiesPane()
    {
        var services = Services();
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
        var entity = services.GetRequiredService<ITreeViewModelFactory<DataObjectViewModel>>().Create(customer);
        // A field's view model in the entity's tree takes the project map's database manager and
        // its module (which can't be built here, see above), so this one comes from the factory alone.
        var email = services.GetRequiredService<ITreeViewModelFactory<PlainDataObjectPropertyViewModel>>()
            .Create((PlainDataObjectProperty)customer.CreatePlainProperty("Email"));

        // The tree's choice reaches the document panes and the Properties pane through the
        // selection manager, which opens the entity's document.
        services.GetRequiredService<ISelectedItemManager>();
        var properties = services.GetRequiredService<PropertiesExplorerViewModel>();
        services.GetRequiredService<ISelectedItemService>().ChangeSelectedItem(new SelectedItemEventArgs(entity, false, null));
        var pane = services.GetRequiredService<DocumentPanesViewModel>().SelectedPane;
        Assert.Same(entity, pane.DocumentItem);

        // A row chosen in the document's fields tab, as its grid sets it.
        ((FieldsDataObjectTabViewModel)entity.Tabs.SelectedTab.Content).SelectedItem = email;

        Assert.Same(email, pane.SelectedItem);
        Assert.Same(email.GetEditProperties().First().Content, properties.SelectedProperties.First().Content);
    }

    [Fact]
    public void BackOverChosenItemsThatNoLongerResolve_DropsThemFromTheHistory()
    {
        var services = Services();
        var factory = services.GetRequiredService<ITreeViewModelFactory<DataObjectViewModel>>();
        var manager = services.GetRequiredService<ISelectedItemManager>();
        var selection = services.GetRequiredService<ISelectedItemService>();
        // Three entities under one parent, chosen in turn; the project map (no project open)
        // resolves none of their paths any more, as after they were deleted.
        var parent = factory.Create(new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Shop" });
        foreach (var name in new[] { "Customer", "Order", "Invoice" })
        {
            var entity = factory.Create(new DataObject(new PostgreSQLDataObjectSettings()) { Name = name });
            entity.Parent = parent;
            selection.ChangeSelectedItem(new SelectedItemEventArgs(entity, false, null));
        }

        manager.NavigateBackward.Execute(null);

        Assert.False(manager.NavigateBackward.CanExecute(null));
        Assert.False(manager.NavigateForward.CanExecute(null));
    }

    [Fact]
    public void ItemAddedWithChildren_ItsChildrenResolveThroughTheItemsManager()
    {
        var services = Services();
        var map = services.GetRequiredService<SolutionMapViewModel>();
        // The manager the map builds over its tree once a project is open.
        var manager = services.GetRequiredService<ITreeItemViewModelManagerFactory>().Create(map);
        var permissions = GlobalPermissions.CreateDefault();
        var export = new UserGlobalPermission { Name = "Export" };
        permissions.Permissions.Add(export);

        var added = map.Factory.CreateViewModel(permissions, map);

        var child = Assert.Single(added.Children, c => c.Properties.Model == export);
        Assert.Same(child, manager.Resolve(child.TreeKey));
    }

    [Fact]
    public void LineCountOfADetailsField_Changed_KeepsItsLabelBeside()
    {
        var field = new DetailsScreenBlockProperty();
        field.InitAppearance(true);
        var block = new DetailsScreenBlock { Properties = { field } };
        var map = Services().GetRequiredService<SolutionMapViewModel>();
        var details = map.Factory.CreateViewModel(block, map);

        // What the Properties pane sets when the user types a line count.
        Assert.Single(details.Children.OfType<DetailsScreenBlockPropertyViewModel>()).Properties.LineCount = 3;

        Assert.Equal(3, field.LineCount);
        Assert.IsType<ControlLabelStandAloneAppearance>(field.Appearance);
    }

    [Fact]
    public void DeletingADatabaseConnection_AsksAboutAConnection()
    {
        var windows = new ConfirmWindows();
        var provider = Services(windows);
        var settings = provider.GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform).CreateConnectionSettings();
        var connection = provider.GetRequiredService<ITreeViewModelFactory<DatabaseConnectionViewModel>>()
            .Create(new DatabaseConnection(settings) { Name = "Main" });

        // What the project map asks before it removes the chosen items.
        provider.GetRequiredService<ITreeItemViewModelRemoveConfirmationServiceFactory>().Create().Confirm([connection]).ToArray();

        Assert.Equal(("Delete connection 'Main'?", "Delete Connection"), windows.Confirmed);
    }

    [Fact]
    public void RejectedComputedExpression_IsNotStoredOnTheQueryField()
    {
        var map = Services().GetRequiredService<SolutionMapViewModel>();
        var module = (BaseTreeViewModel)map.Factory.CreateViewModel(new SolveLix.CodeCruiser.Data.Module(), map);
        var computed = new ComputedDataQueryProperty { Name = "Label" };
        var query = new DataQuery { Name = "Customers", PrimaryEntity = FileEntity(), Properties = { computed } };
        var field = map.Factory.CreateViewModel(query, module).Children.OfType<ComputedDataQueryPropertyViewModel>().Single();

        // What the Properties pane sets when the user types an expression.
        Assert.Throws<ValidationException>(() => ((ComputedDataQueryPropertyProperties)field.Properties).Expression = "{Missing}");

        Assert.Null(computed.Expression);
    }

    [Fact]
    public void FileUploaderEditor_OffersNumericFieldsForTheTotalSize()
    {
        var services = Services();
        var map = services.GetRequiredService<SolutionMapViewModel>();
        var module = (BaseTreeViewModel)map.Factory.CreateViewModel(new SolveLix.CodeCruiser.Data.Module(), map);
        var wizard = (WizardViewModel)map.Factory.CreateViewModel(new Wizard(FileEntity()), module);
        // A file uploader placed on the page; its settings are made when the editor is asked for.
        var control = new PropertyControl();
        control.SetGUIControl(ControlTemplatesHelper.Controls.Single(t => t.IsFileUploader).ControlTemplateId, null);

        var editor = Assert.IsType<FileUploaderPropertiesViewModel>(services.GetRequiredService<IControlPropertiesViewModelService>()
            .GetViewModel(wizard, (PropertyControlViewModel)map.Factory.CreateViewModel(control, wizard)));

        Assert.Equal(new[] { "FileSize" }, editor.TotalSizeFileFields.Select(f => f.Name));
    }

    [Fact]
    public void ControlAddedToAModule_IsAmongItsControls()
    {
        var map = Services().GetRequiredService<SolutionMapViewModel>();
        var module = (ModuleViewModel)map.Factory.CreateViewModel(new SolveLix.CodeCruiser.Data.Module(), map);

        // What the tree's Add > Control does on the shown module; the property editors list GetControls.
        _ = module.Children;
        var control = module.AddChild<ControlViewModel>();

        Assert.Same(control, Assert.Single(module.GetControls()));
    }

    [Fact]
    public void GeneratedWizardPages_SkipTheIdentityAndTheParentsId()
    {
        var customer = FileEntity();
        var order = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Order" };
        var customerId = new PlainDataObjectProperty(new PostgreSQLFieldSettings()) { Name = "CustomerId" };
        order.Properties.AddRange([new PlainDataObjectProperty(new PostgreSQLFieldSettings(PostgreSQLFieldType.Identity)) { Name = "Id" }, customerId,
            new PlainDataObjectProperty(new PostgreSQLFieldSettings { SqlType = "character varying" }) { Name = "Note" }]);
        order.Relations.Add(new Relation(order) { ParentEntity = customer, Fields = { new RelationField { ParentField = customer.GetPlainFields().First(), ChildField = customerId } } });
        var module = new SolveLix.CodeCruiser.Data.Module { DataObjects = { customer, order } };

        // What Add > Generate wizard does with its dialog's settings as they open.
        var wizard = new Wizard(order);
        Services().GetRequiredService<IWizardGenerator>().GenerateWizardPages(wizard, PropertyControlGenerationSettings.Default, module.GetTypesManager());

        Assert.Equal(["Note"], wizard.Items.OfType<StepWizardPage>().SelectMany(p => p.Controls).Select(c => c.Member.Member.Name));
    }

    /// <summary>An entity with a text and a number field, as a file's name and size.</summary>
    private static DataObject FileEntity()
    {
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
        foreach (var (name, sqlType) in new[] { ("FileName", "character varying"), ("FileSize", "bigint") })
        {
            var field = (PlainDataObjectProperty)customer.CreatePlainProperty(name);
            ((PostgreSQLFieldSettings)field.DatabaseMapping).SqlType = sqlType;
            customer.Properties.Add(field);
        }
        return customer;
    }

    private sealed class ConfirmWindows : IWindowsService
    {
        public (string Message, string Caption) Confirmed { get; private set; }
        public DialogResult ShowDialog(object viewModel) => throw new NotSupportedException();
        public bool ShowConfirm(string message, string caption) { Confirmed = (message, caption); return false; }
        public void ShowMessage(string message, string caption) { }
        public void ShowWarning(string message, string caption) => throw new NotSupportedException(message);
        public void ShowError(string message, string caption = null) => throw new InvalidOperationException(message);
    }

    /// <summary>
    /// 040's module pairs every tree view model of the assembly with its model, but reading all of
    /// the assembly's types fails here: its dialogs take WPF's Cursor. This one pairs the types
    /// that load (no tree view model is among those that don't), through the same helper.
    /// </summary>
    private sealed class TreeModule : ITreeViewModelFactoryModule
    {
        public void Register(ITreeViewModelFactoryRegistraction registraction) =>
            TreeViewModelFactoryHelper.Register(new LoadableTypes(typeof(WorkspaceViewModel).Assembly), registraction);
    }

    private sealed class LoadableTypes(Assembly assembly) : Assembly
    {
        public override Type[] GetTypes()
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.OfType<Type>().ToArray(); }
        }
    }
}
