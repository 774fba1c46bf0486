/*
 * Loads a new PostgreSQL project from the platform's origin solution stream and adds entities and
 * relations with broken parts. It runs SolutionCleanupService and checks which faults it removes
 * and which it only traces. A relation field with no parent field is dropped and traced. A
 * parent-navigation property the child entity doesn't hold is traced and left in place. A third
 * test checks that changing an integer field to a nullable string type returns no results.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Services;
using SolveLix.Common.Logging;
using SolveLix.Database;
using SolveLix.Database.PostgreSQL;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace CodeCruiser.Tests.Services;

public class SolutionCleanupTests
{
    /// <summary>
    /// Each Write and WriteLine call becomes one entry, with null for a bare WriteLine, so the
    /// assertions compare whole traced messages.
    /// </summary>
    private sealed class Lines : ITrace
    {
        public readonly List<string> All = [];
        public void Write(string message) => All.Add(message);
        public void WriteLine(string message = null) => All.Add(message);
    }

    [Fact]
    public void CleanUpDropsRelationFieldsWithoutParentAndTracesThem()
    {
        using var solution = OriginSolution();
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
        var order = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Order" };
        var customerId = (PlainDataObjectProperty)order.CreatePlainProperty("CustomerId");
        order.Properties.Add(customerId);
        solution.Module.DataObjects.AddRange([customer, order]);
        var relation = new Relation(order) { Name = "OrderCustomer", ParentEntity = customer, ChildEntity = order };
        // The relation field sets only its child field and no parent field; this is the field
        // cleanup drops.
        relation.Fields.Add(new RelationField { ChildField = customerId });
        order.Relations.Add(relation);
        var trace = new Lines();

        new SolutionCleanupService().CleanUp(solution, trace);

        Assert.Empty(relation.Fields);
        // The trace names both the field and its relation.
        Assert.Contains("Invalid relation field 'CustomerId'. Relation 'OrderCustomer'", trace.All);
    }

    [Fact]
    public void CleanUpTracesAMissingParentNavigationPropertyAndGoesOn()
    {
        using var solution = OriginSolution();
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
        var order = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Order" };
        solution.Module.DataObjects.AddRange([customer, order]);
        var relation = new Relation(order) { Name = "OrderCustomer", ParentEntity = customer, ChildEntity = order };
        // The child entity no longer holds the relation's parent-navigation property.
        var navigation = new NavigationToParentDataObjectProperty(relation) { Name = "Customer" };
        // The navigation is set on the relation but never added to Order's properties.
        relation.NavigationToParentProperty = navigation;
        order.Relations.Add(relation);
        var trace = new Lines();

        new SolutionCleanupService().CleanUp(solution, trace);

        // Cleanup keeps the same navigation object on the relation and only traces the missing
        // property.
        Assert.Same(navigation, relation.NavigationToParentProperty);
        Assert.Contains("Can't find property 'Order.Customer'. Relation OrderCustomer. Entity 'Order'", trace.All);
    }

    [Fact]
    public void ChangingAFieldToANullableTextTypeGoesThrough()
    {
        using var solution = OriginSolution();
        var order = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Order" };
        var number = (PlainDataObjectProperty)order.CreatePlainProperty("Number");
        ((PostgreSQLFieldSettings)number.DatabaseMapping).SqlType = "integer";
        order.Properties.Add(number);
        solution.Module.DataObjects.Add(order);

        // The type a nullable varchar column gives; its converter is built from the CLR type.
        var results = new SolutionCleanupService().ChangeTypeDataObjectProperty(solution, order, number, new DataTypeHandle(DataTypeGuids.String, isNullable: true));

        // An empty result means the type change went through with nothing reported.
        Assert.Empty(results);
    }

    /// <summary>A new PostgreSQL project, as it starts from the platform's origin project.</summary>
    private static Solution OriginSolution()
    {
        // These registrations are the ones the origin database switcher needs to give out the
        // PostgreSQL origin project.
        var services = new ServiceCollection();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDatabaseContractsDependencies();
        services.AddCodeCruiserDatabasePostgreSQLDependencies();
        // The provider and the stream are disposed when the method returns; the solution returned
        // is used after that.
        using var provider = services.BuildServiceProvider();
        using var origin = provider.GetRequiredService<IOriginDatabaseSwitcher>().Get(PostgreSQLPlatformManager.Platform).GetOriginSolutionStream();
        var solution = SolutionSerializationBinary.FromStream(new SolutionSerializationContext(null, null), origin);
        // The default module setup runs on the loaded project before the tests add their entities.
        Solution.InitModuleByDefault(solution.Module);
        return solution;
    }
}
