/*
 * Builds a JSON project holding one entity, Customer, with an integer Id key and a string Name,
 * then runs the OpenAPI export against faked contexts. It renders the first item the export hands
 * to the solution container and parses that item as JSON. The fakes are DispatchProxy-based: each
 * interface call is routed by its method name to a lambda, so only the members the export and the
 * rendering touch need an answer. The checks cover the Customer schema's field order, the OData
 * get path and the operations under the API path, in order.
 */
using System.Reflection;
using System.Text;
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.OpenApi;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace CodeCruiser.Tests.Export;

public sealed class OpenApiExportTests
{
    [Fact]
    public void DocumentHoldsTheEntitySchemaWithItsFieldsAndItsPaths()
    {
        // The project is written under a temporary folder, which the using scope disposes when the
        // test ends.
        using var folder = new TempFolder();
        using var solution = Solution.CreateJsonProject(new SolutionSerializationContext(null, null), folder.Combine("Shop"));
        Solution.InitModuleByDefault(solution.Module);
        var customer = new DataObject((IDatabaseDataObjectSettings)null) { Name = "Customer" };
        customer.Properties.Add(new PlainDataObjectProperty(null) { Name = "Id", SpecialDataType = DataTypeGuids.Int });
        customer.Properties.Add(new PlainDataObjectProperty(null) { Name = "Name", SpecialDataType = DataTypeGuids.String });
        // GetPlainProperties().First() picks Id because it was added first; marking the index
        // IsObjectKey makes Id the entity's key.
        customer.Indexes.Add(new DataObjectIndex(null, [customer.GetPlainProperties().First()]) { IsObjectKey = true });
        solution.Module.DataObjects.Add(customer);

        var applied = new List<IExportData>();
        // Each ApplyData call on the container records its first argument; every other member of
        // the container answers null.
        var container = Fake.Create<ISolutionExport>((m, a) => { if (m.Name == "ApplyData") applied.Add((IExportData)a[0]); return null; });
        // Only the Module and Solution getters answer; any other member throws
        // NotSupportedException naming the member, so the test fails if the export reads more of
        // the context.
        var context = Fake.Create<IExportContext>((m, a) => m.Name switch
        {
            "get_Module" => solution.Module,
            "get_Solution" => container,
            _ => throw new NotSupportedException(m.Name)
        });

        OpenApiExport.Export(context);

        // The export hands exactly two items to the container; only the first is rendered and read
        // as the OpenAPI document.
        Assert.Equal(2, applied.Count);
        // The encoding is UTF-8 without a byte-order mark, so the stream holds only the JSON bytes
        // that JsonDocument.Parse reads.
        var configuration = Fake.Create<IExportImportConfiguration>((m, a) => m.Name == "get_Encoding" ? new UTF8Encoding(false) : null);
        var transformation = Fake.Create<ITransformationContext>((m, a) => m.Name == "get_ExportFile" ? configuration : null);
        var stream = new MemoryStream();
        applied[0].Export(stream, transformation, null, null);
        using var document = JsonDocument.Parse(stream.ToArray());
        var root = document.RootElement;
        // The schema is found by its title, not by its key under schemas; Single fails if no
        // schema or more than one carries that title.
        var schema = root.GetProperty("components").GetProperty("schemas").EnumerateObject().Single(s => s.Value.TryGetProperty("title", out var title) && title.GetString() == "Customer").Value;
        Assert.Equal(["Id", "Name"], schema.GetProperty("properties").EnumerateObject().Select(p => p.Name));
        var paths = root.GetProperty("paths");
        Assert.True(paths.GetProperty("/odata/Customer").TryGetProperty("get", out _));
        // The operations under /CustomerApi must appear in exactly this order.
        Assert.Equal(["get", "post", "put", "delete"], paths.GetProperty("/CustomerApi").EnumerateObject().Select(o => o.Name));
    }

    /// <summary>
    /// Create&lt;T, Fake&gt; builds a runtime type that implements T and derives from Fake; the
    /// cast through object reaches the base so the handler can be set before any call.
    /// </summary>
    public class Fake : DispatchProxy
    {
        private Func<MethodInfo, object[], object> _handler;

        public static T Create<T>(Func<MethodInfo, object[], object> handler)
        {
            var proxy = Create<T, Fake>();
            ((Fake)(object)proxy)._handler = handler;
            return proxy;
        }

        /// <summary>
        /// Every interface call comes here, property reads included as get_ methods, and whatever
        /// the handler returns is the call's result.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) => _handler(targetMethod, args);
    }
}
