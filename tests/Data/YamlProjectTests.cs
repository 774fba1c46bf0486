/*
 * Builds modules in memory, saves them as project folders under a temporary folder, loads them
 * back and checks that entities, relations, screens, layouts, wizards, permissions and context
 * links survive. Reopen drives each round trip: it creates the project, applies the default module
 * setup, lets the test fill the module, saves, and then loads a fresh Solution that the test
 * disposes. Entity and Field create and find plain Int fields by name, so the assertions can
 * compare reloaded references by identity. Other tests cover a hand-written module.yml, column
 * kinds for each database platform, missing project paths and a binary .ccsx file that loading
 * refuses.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject;
using SolveLix.CodeCruiser.Data.Wizards;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Common.Data;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MySQL;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.Oracle;
using SolveLix.Database.Oracle.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace CodeCruiser.Tests.Data;

public sealed class YamlProjectTests
{
    /// <summary>
    /// The context has a null database platform switcher and a null second argument; the entities
    /// built by Entity carry no database settings, and only the column-kind test builds its own
    /// context with a switcher.
    /// </summary>
    private readonly SolutionSerializationContext _context = new(null, null);

    [Fact]
    public void SavedProjectOpensWithItsEntitiesRelationScreenPermissionAndContextLinkedInput()
    {
        using var folder = new TempFolder();
        // Overwritten inside the fill lambda so the reloaded customer's Guid can be compared with
        // the one it had when created.
        var customerId = Guid.Empty;
        using var loaded = Reopen(_context, folder.Combine("Shop"), module =>
        {
            var customer = Entity("Customer", "Id", "Name");
            var order = Entity("Order", "Id", "CustomerId");
            customerId = customer.Guid;
            module.DataObjects.Add(customer);
            module.DataObjects.Add(order);
            // The relation belongs to the child entity (order) and names customer as parent; after
            // the load, ChildEntity is expected to be the reloaded order.
            var relation = new Relation(order) { ParentEntity = customer, Type = RelationType.OneToMany };
            relation.Fields.Add(new RelationField { ParentField = Field(customer, "Id"), ChildField = Field(order, "CustomerId") });
            order.Relations.Add(relation);

            var screen = new Screen { Name = "Customers" };
            // AddItem returns the new item, which is cast to BlockRegion because a BlockRegion
            // item type was requested.
            var region = (BlockRegion)screen.Content.AddItem(ScreenItemType.BlockRegion);
            region.Name = "List";
            var grid = new GridScreenBlock { DataSource = customer };
            grid.Properties.Add(new GridScreenBlockProperty { EntityProperty = Field(customer, "Name") });
            region.ScreenBlock = grid;
            var group = new ScreenGroup { Name = "Sales" };
            group.Screens.Add(screen);
            module.ScreenGroups.Add(group);
            // The Guid changes on every run, so the assertion below finds the permission by name
            // only.
            module.GlobalPermissions.Permissions.Add(new UserGlobalPermission(Guid.NewGuid()) { Name = "ApproveOrders" });
            // A wizard's default input takes the value of a global context property.
            var session = new ClientGlobalContext { Name = "Session" };
            session.Properties.Add(new GlobalContextProperty("UserName", new DataTypeHandle(DataTypeGuids.Int)));
            module.ClientContexts.Add(session);
            var wizard = new Wizard(customer) { Name = "NewCustomer" };
            // The member is the customer's Name field linked by field, and the value points at the
            // session context and its first property; both references must resolve to the reloaded
            // objects.
            wizard.DefaultInputs.Add(new Input(new PropertyInputMember(Field(customer, "Name"), LinkType.Field), new GlobalContextLinkInputValue(session, session.Properties[0])));
            module.Wizards.Add(wizard);
        });
        var loadedModule = loaded.Module;
        Assert.Equal("Shop", loaded.Name);
        // Names are sorted first, so the check does not depend on the order in which the entities
        // are loaded.
        Assert.Equal(["Customer", "Order"], loadedModule.DataObjects.Select(o => o.Name).OrderBy(n => n));
        var loadedCustomer = loadedModule.DataObjects.Single(o => o.Name == "Customer");
        var loadedOrder = loadedModule.DataObjects.Single(o => o.Name == "Order");
        Assert.Equal(customerId, loadedCustomer.Guid);
        // Compared in insertion order, so the load must keep the order in which Entity added the
        // fields.
        Assert.Equal(["Id", "Name"], loadedCustomer.Properties.Select(p => p.Name));
        var loadedRelation = Assert.Single(loadedOrder.Relations);
        // Assert.Same checks identity: the relation must point at the loaded entity objects
        // themselves, not at equal copies.
        Assert.Same(loadedCustomer, loadedRelation.ParentEntity);
        Assert.Same(loadedOrder, loadedRelation.ChildEntity);
        var pair = Assert.Single(loadedRelation.Fields);
        Assert.Same(Field(loadedCustomer, "Id"), pair.ParentField);
        Assert.Same(Field(loadedOrder, "CustomerId"), pair.ChildField);
        // The predicate overload requires exactly one group named Sales, and the outer Single
        // requires exactly one screen in it.
        var loadedScreen = Assert.Single(Assert.Single(loadedModule.ScreenGroups, g => g.Name == "Sales").Screens);
        var loadedGrid = Assert.IsType<GridScreenBlock>(Assert.Single(loadedScreen.GetBlockRegions()).ScreenBlock);
        Assert.Same(loadedCustomer, loadedGrid.DataSource);
        Assert.Same(Field(loadedCustomer, "Name"), Assert.Single(loadedGrid.Properties).EntityProperty);
        Assert.Contains(loadedModule.GlobalPermissions.Permissions, p => p.Name == "ApproveOrders");
        var loadedInput = Assert.Single(Assert.Single(loadedModule.Wizards).DefaultInputs);
        var loadedSession = Assert.Single(loadedModule.ClientContexts);
        // The value must come back as the context link type, and the context and property it holds
        // must be the very objects in the loaded module.
        var link = Assert.IsType<GlobalContextLinkInputValue>(loadedInput.Value);
        Assert.Same(loadedSession, link.Context);
        Assert.Same(Assert.Single(loadedSession.Properties), link.Property);
        Assert.Equal("Name", loadedInput.Member.Name);
    }

    [Fact]
    public void GridLayoutKeepsItsColumnsAndRows()
    {
        using var folder = new TempFolder();
        using var loaded = Reopen(_context, folder.Combine("Grid"), module =>
        {
            var screen = new Screen { Name = "Main" };
            screen.Content.AddItem(ScreenItemType.BlockRegion).Name = "Left";
            screen.Content.AddItem(ScreenItemType.BlockRegion).Name = "Right";
            // Two columns sized 1 and 2 and a single row sized 3; after the reload these values
            // are read back in the same order.
            screen.Content.Columns.AddRange([new Dimension { Value = 1 }, new Dimension { Value = 2 }]);
            screen.Content.Rows.Add(new Dimension { Value = 3 });
            var group = new ScreenGroup { Name = "Main" };
            group.Screens.Add(screen);
            module.ScreenGroups.Add(group);
        });
        var layout = loaded.Module.ScreenGroups.Single(g => g.Name == "Main").Screens.Single().Content;
        // Value is nullable; the null-forgiving operator and .Value unwrap it to a double for the
        // comparison.
        Assert.Equal([1d, 2d], layout.Columns.Select(c => c.Value!.Value));
        Assert.Equal(3d, Assert.Single(layout.Rows).Value);
    }

    [Fact]
    public void NewTabLayoutKeepsItsTwoTabs()
    {
        using var folder = new TempFolder();
        using var loaded = Reopen(_context, folder.Combine("Tabs"), module =>
        {
            var screen = new Screen { Name = "Main" };
            // The fill adds no tabs itself; the assertion below expects the reloaded tab layout to
            // hold two.
            screen.Content.AddItem(ScreenItemType.TabLayout);
            var group = new ScreenGroup { Name = "Main" };
            group.Screens.Add(screen);
            module.ScreenGroups.Add(group);
        });
        var layout = loaded.Module.ScreenGroups.Single(g => g.Name == "Main").Screens.Single().Content;
        Assert.Equal(2, Assert.IsType<TabLayout>(Assert.Single(layout.Children)).Children.Count);
    }

    [Fact]
    public void WizardKeepsItsFinishPageLastAndItsSystemDefinedDefault()
    {
        using var folder = new TempFolder();
        using var loaded = Reopen(_context, folder.Combine("Wizard"), module =>
        {
            var customer = Entity("Customer", "Id", "Name");
            module.DataObjects.Add(customer);
            var wizard = new Wizard(customer) { Name = "NewCustomer" };
            wizard.Items.Add(new StepWizardPage { Name = "Details" });
            // The finish page is added last and given no name; the loaded wizard's pages are
            // expected in order as Details and then FinishPage.
            wizard.Items.Add(new FinishWizardPage());
            // The isSystemDefined flag is set here, and the reloaded input must still report
            // IsSystemDefined.
            wizard.DefaultInputs.Add(new Input(new PropertyInputMember(Field(customer, "Name"), LinkType.Field), new ConstantInputValue(StandardDataTypes.Int, 7), isSystemDefined: true));
            module.Wizards.Add(wizard);
        });
        var loadedWizard = Assert.Single(loaded.Module.Wizards);
        Assert.Equal(["Details", "FinishPage"], loadedWizard.Pages.Select(p => p.Name));
        Assert.True(Assert.Single(loadedWizard.DefaultInputs).IsSystemDefined);
    }

    [Fact]
    public void LegacyYamlModuleFileKeepsItsNumbersAndFlags()
    {
        using var folder = new TempFolder();
        var root = folder.Combine("Legacy");
        // Runs a round trip with an empty fill only to create the project files on disk; the
        // loaded solution is disposed at once.
        Reopen(_context, root, _ => { }).Dispose();
        // Replaces the module file with hand-written YAML holding a port of 3001 and registration
        // switched off, and both values must be read back as written.
        File.WriteAllText(Path.Combine(root, ".project", "module.yml"), "name: Module\ningressPort: 3001\nallowRegistration: false\n");
        using var loaded = SolutionSerializationJsonProject.Load(_context, root);
        Assert.Equal(3001, loaded.Module.IngressPort);
        Assert.False(loaded.Module.AllowRegistration);
    }

    [Fact]
    public void OneToManyChildLinkIsTypedAsACollection()
    {
        var customer = Entity("Customer", "Id");
        var order = Entity("Order", "Id", "CustomerId");
        var relation = new Relation(order) { ParentEntity = customer, Type = RelationType.OneToMany };
        // Needs no save: a one-to-many child navigation, given a null argument, must report a
        // collection data type.
        Assert.True(new NavigationToChildDataObjectProperty(relation).GetDataType(null).IsCollection);
    }

    [Fact]
    public void IdentityAndComputedColumnsKeepTheirKindOnReopen()
    {
        var services = new ServiceCollection();
        // Registers the database services for MSSQL, MySQL and Oracle so the switcher can build
        // settings for whichever platform a column names.
        services.AddDatabaseDependencies();
        services.AddDatabaseMSSQLDependencies();
        services.AddDatabaseMySQLDependencies();
        services.AddDatabaseOracleDependencies();
        using var provider = services.BuildServiceProvider();
        var context = new SolutionSerializationContext(provider.GetRequiredService<IDatabasePlatformSwitcher>(), null);
        using var folder = new TempFolder();

        // Each call writes to a subfolder named after the column's platform, so the three round
        // trips do not overwrite one another.
        IDatabaseFieldSettings ReopenWith(IDatabaseFieldSettings column)
        {
            using var loaded = Reopen(context, folder.Combine(column.Platform.Name), module =>
            {
                // The entity's settings come from the column's own platform through the switcher,
                // so the entity and its column agree on the platform.
                var entity = new DataObject(context.DatabasePlatformSwitcher.Get(column.Platform).CreateDataObjectSettings()) { Name = "Customer" };
                entity.Properties.Add(new PlainDataObjectProperty(column) { Name = "Id" });
                module.DataObjects.Add(entity);
            });
            // Returns the database mapping of the reloaded Id field, which the assertions below
            // check for their kind.
            return Field(loaded.Module.DataObjects.Single(), "Id").DatabaseMapping;
        }

        // For MSSQL and MySQL the kind shows as the Identity flag; for Oracle the settings are
        // cast back and their Type must still be Computed.
        Assert.True(ReopenWith(new MSSQLFieldSettings(MSSQLFieldType.Identity) { Name = "id" }).Identity);
        Assert.True(ReopenWith(new MySQLFieldSettings(MySQLFieldType.Identity) { Name = "id" }).Identity);
        Assert.Equal(OracleFieldType.Computed, ((OracleFieldSettings)ReopenWith(new OracleFieldSettings(OracleFieldType.Computed) { Name = "id" })).Type);
    }

    [Fact]
    public void OpeningAMissingProjectFails()
    {
        using var folder = new TempFolder();
        // A missing project folder throws DirectoryNotFoundException, and a missing binary file
        // throws FileNotFoundException.
        Assert.Throws<DirectoryNotFoundException>(() => SolutionSerializationJsonProject.Load(_context, folder.Combine("None")));
        Assert.Throws<FileNotFoundException>(() => SolutionSerializationBinary.Load(_context, folder.Combine("None.ccsx")));
    }

    [Fact]
    public void BinaryProjectHoldingAValueOfNoDataTypeIsRefused()
    {
        using var folder = new TempFolder();
        var path = folder.Combine("Shop.ccsx");
        // Binary project: created with no folder, then written to the .ccsx path by Save(path) and
        // disposed before the load.
        using (var solution = Solution.Create(_context))
        {
            Solution.InitModuleByDefault(solution.Module);
            var customer = Entity("Customer", "Id", "Name");
            solution.Module.DataObjects.Add(customer);
            var wizard = new Wizard(customer) { Name = "NewCustomer" };
            // The constant is declared as a String but holds a StringBuilder; saving is not
            // expected to throw, while loading the file must throw SerializationException.
            wizard.DefaultInputs.Add(new Input(new PropertyInputMember(Field(customer, "Name"), LinkType.Field), new ConstantInputValue(StandardDataTypes.String, new System.Text.StringBuilder("Bob"))));
            solution.Module.Wizards.Add(wizard);
            solution.Save(path);
        }

        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SolutionSerializationBinary.Load(_context, path));
    }

    /// <summary>Saves a new JSON project that <paramref name="fill"/> completes, and opens it again.</summary>
    private static Solution Reopen(SolutionSerializationContext context, string root, Action<Module> fill)
    {
        // Creating the project binds it to root, and the using block disposes it once it has been
        // saved.
        using (var solution = Solution.CreateJsonProject(context, root))
        {
            // Default setup runs before fill, so each test adds its items to a module that already
            // has its defaults.
            Solution.InitModuleByDefault(solution.Module);
            fill(solution.Module);
            // Saves to the root given when the project was created, since no path is passed here.
            solution.Save();
        }

        // Loads a new Solution from disk, separate from the one just saved; the caller owns it and
        // must dispose it.
        return SolutionSerializationJsonProject.Load(context, root);
    }

    private static DataObject Entity(string name, params string[] fields)
    {
        // The cast gives the null a type, so the constructor taking IDatabaseDataObjectSettings is
        // the one called.
        var entity = new DataObject((IDatabaseDataObjectSettings)null) { Name = name };
        foreach (var field in fields)
            entity.Properties.Add(new PlainDataObjectProperty(null) { Name = field, SpecialDataType = DataTypeGuids.Int });
        return entity;
    }

    /// <summary>
    /// Single throws if the name is missing or appears twice, and it returns the entity's own
    /// object, so Assert.Same can compare identity.
    /// </summary>
    private static PlainDataObjectProperty Field(DataObject entity, string name) =>
        entity.GetPlainProperties().Single(p => p.Name == name);
}
