/*
 * Exposes a server service for the client side. It reuses the wrapped service's data and
 * implementation exports but passes false so private implementations are excluded. It reports no
 * method as having an implementation.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ClientSideServerActionImplementationServiceExport : ServerActionImplementationServiceExport
    {
        public ClientSideServerActionImplementationServiceExport(ServerActionImplementationServiceExport service) : base(service.Data, service.Implementations, false)
        {
        }

        public override bool IsMethodHasImplementation(Methods.IActionImplementationMethodExport method) => false;
    }
}
