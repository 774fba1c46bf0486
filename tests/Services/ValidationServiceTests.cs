/*
 * Loads the PostgreSQL origin project, registers the validation services over a solution service
 * holding that project and a tree resolver that finds nothing, then validates entities built by a
 * helper. Each entity gets an integer Id and string fields, with or without a key. A sound entity
 * yields no errors; a field named like its entity, and a missing key, each yield one specific
 * message. Module validation reports duplicate entity names only once a second entity with the
 * same name is added.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.Data.Contracts;
using SolveLix.Database;
using SolveLix.Database.PostgreSQL;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.ViewModelManager;

namespace CodeCruiser.Tests.Services;

public class ValidationServiceTests
{
    // The open project comes from the view models (040) in the program.
    private sealed class OpenSolution : ISolutionService
    {
        public Solution Solution;
        public ISolution Value => Solution;
        public bool HasSolution => true;
        public void Reload() { }
    }

    /// <summary>
    /// Resolves nothing and reports no model as existing, so validation runs without any tree view.
    /// </summary>
    private sealed class NoTree : ITreeItemViewModelResolver
    {
        public ICustomCommand GotoCommand => null;
        public ITreeItemViewModel Resolve(string path) => null;
        public ITreeItemViewModel Resolve(TreeItemKey key) => null;
        public bool Exists(ITreeItemModel model) => false;
        public IDependenciesItem ResolveDependencies(TreeItemKey key) => null;
    }

    /// <summary>
    /// Id is always the first field, an integer; withKey makes it the key through ChangeKey, and
    /// each extra name adds a string field in order.
    /// </summary>
    private static DataObject Entity(string name, bool withKey, params string[] fields)
    {
        var entity = new DataObject(new PostgreSQLDataObjectSettings()) { Name = name };
        var id = (PlainDataObjectProperty)entity.CreatePlainProperty("Id");
        id.SpecialDataType = DataTypeGuids.Int;
        entity.Properties.Add(id);
        if (withKey)
            ((IDataObject)entity).ChangeKey([id]);
        foreach (var field in fields)
        {
            var property = (PlainDataObjectProperty)entity.CreatePlainProperty(field);
            property.SpecialDataType = DataTypeGuids.String;
            entity.Properties.Add(property);
        }
        return entity;
    }

    [Fact]
    public void EntityFaultsAreReportedAndASoundEntityPasses()
    {
        var open = new OpenSolution();
        var services = new ServiceCollection();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDatabaseContractsDependencies();
        services.AddCodeCruiserDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDataContractsDependencies();
        services.AddCodeCruiserServicesValidationDependencies();
        // The same OpenSolution instance is registered, so assigning its Solution later is visible
        // to the validation service.
        services.AddSingleton<ISolutionService>(open);
        services.AddSingleton<ITreeItemViewModelResolver, NoTree>();
        using var provider = services.BuildServiceProvider();
        using var origin = provider.GetRequiredService<IOriginDatabaseSwitcher>().Get(PostgreSQLPlatformManager.Platform).GetOriginSolutionStream();
        using var solution = SolutionSerializationBinary.FromStream(new SolutionSerializationContext(null, null), origin);
        // The project must be set before any validation call reads it through ISolutionService.
        open.Solution = solution;
        Solution.InitModuleByDefault(solution.Module);
        var customer = Entity("Customer", true, "Name");
        // Order gets a field named Order, the same as the entity.
        var order = Entity("Order", true, "Order");
        // Note is built without a key.
        var note = Entity("Note", false, "Text");
        solution.Module.DataObjects.AddRange([customer, order, note]);
        var validation = provider.GetRequiredService<IValidationService>();
        // Collects the messages of the Error-level findings for one entity.
        string[] Errors(DataObject entity) => validation.Validate(entity, ValidationType.Error).Select(f => f.ErrorMessage).ToArray();

        Assert.Empty(Errors(customer));
        // The name clash is the only error Order has.
        Assert.Equal(["Data object contains property with equal name to data object name"], Errors(order));
        // The missing key is the only error Note has.
        Assert.Equal(["No primary key detected"], Errors(note));

        // The origin project holds no entity named Customer besides this one, so no duplicate is
        // reported yet.
        Assert.DoesNotContain(validation.Validate(solution.Module, ValidationType.Error), f => f.ErrorMessage.StartsWith("Duplicated entity"));
        // A second Customer entity makes module validation report the duplicate name.
        solution.Module.DataObjects.Add(Entity("Customer", true, "Name"));
        Assert.Contains(validation.Validate(solution.Module, ValidationType.Error), f => f.ErrorMessage == "Duplicated entity names 'Customer'");
    }
}
