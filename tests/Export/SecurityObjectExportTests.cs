using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Export.Data.Domain;
using SolveLix.Database.PostgreSQL.Objects;

namespace CodeCruiser.Tests.Export;

/// <summary>
/// The security an exported entity or field carries, as the export takes it from the project.
/// </summary>
public sealed class SecurityObjectExportTests
{
    [Fact]
    public void FieldWithPermissionsFromItsEntity_ExportsOneHolderPerPermission()
    {
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
        // A new field's List and Read come from its entity.
        var name = (PlainDataObjectProperty)customer.CreatePlainProperty("FullName");

        var exported = SecurityObjectExport.Create(name);

        Assert.Equal(name.Security.GetPermissionHolders().Select(h => h.Type), exported.GetPermissionHolders().Select(h => h.Type));
    }
}
