/*
 * Wraps a CUDAction for export and remembers the code name of the entity that owns it, so the
 * action can be keyed by both names.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;
using SolveLix.CodeCruiser.Export.Data.Domain;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.CUD;

public sealed class CUDActionExport : SysObjectExport<CUDAction>, ICUDActionExport
{
    private readonly string _entityCodeName;

    /// <summary>
    /// Passes null for both optional base arguments. The entity code name is kept only to build the
    /// metadata key.
    /// </summary>
    public CUDActionExport(string entityCodeName, CUDAction data, int objectId) : base(data, objectId, null, null)
    {
        _entityCodeName = entityCodeName;
    }

    /// <summary>
    /// Joins the entity code name and the action code name with an underscore. For example, "Order"
    /// and "Create" give "Order_Create".
    /// </summary>
    public string MetadataKeyCodeName => _entityCodeName + "_" + CodeName;
}
