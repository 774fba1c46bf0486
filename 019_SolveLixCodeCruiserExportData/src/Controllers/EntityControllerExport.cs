/*
 * Controller export named after the entity plus ApiController, adding checks on the entity's
 * CUDActions and its file container flag.
 */
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Controllers
{
    [SimpleManagedCodeExportImportFormat]
    public class EntityControllerExport : ControllerExport<IEntityExport>
    {
        public EntityControllerExport(IEntityExport data)
            : base(data, $"{data.Name}ApiController")
        {
        }

        public bool HasCUDActions => Data.CUDActions.Any();

        public bool IsFileContainer => Data.Data.IsFileContainer;

        /// <summary>
        /// True when any of the entity's CUDActions has the given type; false when it has none.
        /// </summary>
        public bool HasAction(SysObjectType action)
        {
            return Data.CUDActions.Any(a => a.Type == action);
        }
    }
}
