/*
 * Binds client action implementations to the generic implementation export, pairing each one with
 * its client service and object id.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;

/// <summary>
/// Adds no members of its own; all behaviour comes from the generic base.
/// </summary>
public sealed class ClientActionImplementationExport(ClientActionImplementation data, int objectId, ClientActionImplementationService service) : ActionImplementationExport<ClientActionImplementation, ClientActionImplementationService>(data, objectId, service);
