/*
 * Export wrapper for one server action implementation. It keeps only the parameters flagged for
 * Action usage, as an ActionParametersCollection, and derives extra code names from the service
 * and action code names.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    public sealed class ServerActionImplementationExport : ActionImplementationExport<ServerActionImplementation, ServerActionImplementationService>
    {
        public ServerActionImplementationExport(ServerActionImplementationService service, ServerActionImplementation data, int objectId) : base(data, objectId, service)
        {
            ActionParameters = Data.Parameters.Where(p => p.Usage.HasFlag(ActionParameterUsingType.Action)).ToCollection();
        }

        public ActionParametersCollection ActionParameters { get; private set; }

        /// <summary>
        /// For service Orders and action Save this gives OrdersSaveContent, and the metadata key
        /// below gives Orders_Save.
        /// </summary>
        public string ContentClassCodeName => $"{Service.CodeName}{CodeName}Content";

        public string MetadataKeyCodeName => $"{Service.CodeName}_{CodeName}";
    }
}
