/*
 * Exports a client action implementation service together with its implementation exports, and
 * decides which generated method kinds receive an implementation body.
 */
using System;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;

/// <summary>
/// The attribute marks this export for the simple managed-code export/import format.
/// </summary>
[SimpleManagedCodeExportImportFormat]
public sealed class ClientActionImplementationServiceExport : ActionImplementationServiceExport<ClientActionImplementationExport, ClientActionImplementation,
                                                                                                ClientActionImplementationService>
{
    /// <summary>
    /// Forwards the service and its implementations to the base along with two fixed flags, true
    /// then false.
    /// </summary>
    public ClientActionImplementationServiceExport(ClientActionImplementationService service, ClientActionImplementationExport[] implementations) : base(service,
        implementations, true, false)
    {
    }

    /// <summary>
    /// Only Action methods get an implementation on the client; Clause and Message methods do not.
    /// Any other value, including None, throws ArgumentOutOfRangeException.
    /// </summary>
    public override bool IsMethodHasImplementation(IActionImplementationMethodExport method)
    {
        switch (method.Type)
        {
            case ActionImplementationMethodType.Action:
                return true;
            case ActionImplementationMethodType.Clause:
            case ActionImplementationMethodType.Message:
                return false;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
