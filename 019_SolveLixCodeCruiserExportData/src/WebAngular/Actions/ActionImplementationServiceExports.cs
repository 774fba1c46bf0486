/*
 * Describes the two browser action services generated from sets of action implementations: one for
 * client actions and one for server actions called through the service route. Both hand the
 * service, its implementations and the file name to a shared generic base. They differ in the two
 * boolean flags they pass, and each marks only Action-type methods as having a body. The server
 * variant also drops private implementations on request and appends a wait-message method after
 * the methods of each implementation it lists.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Actions
{
    /// <summary>
    /// Browser service of client actions, under the given file name; only the action methods have
    /// a body.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class ClientActionImplementationServiceExport : ActionImplementationServiceExport<ClientActionImplementationExport, ClientActionImplementation, ClientActionImplementationService>
    {
        /// <summary>
        /// Passes true, false as the base's last two flags, the reverse of the server service's
        /// false, true.
        /// </summary>
        public ClientActionImplementationServiceExport(string name, ClientActionImplementationService service, ClientActionImplementationExport[] implementations)
            : base(service, implementations, name, true, false)
        {
        }

        /// <summary>
        /// Methods of any other type are emitted without a body.
        /// </summary>
        public override bool IsMethodHasImplementation(IActionImplementationMethodExport method) => method.Type == ActionImplementationMethodType.Action;
    }

    /// <summary>
    /// Browser service that runs the public server actions through the service route; each
    /// public action also gets its waiting-message method.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class ServerActionImplementationServiceExport : ActionImplementationServiceExport<ServerActionImplementationExport, ServerActionImplementation, ServerActionImplementationService>
    {
        public ServerActionImplementationServiceExport(string name, ServerActionImplementationService service, ServerActionImplementationExport[] implementations)
            : base(service, implementations, name, false, true)
        {
        }

        public string RouteName => Data.RouteName;

        /// <summary>
        /// Both code-behind members delegate to JsCodeBehindExportHelpers, passing this export.
        /// </summary>
        public string GetCodeBehindClassName() => JsCodeBehindExportHelpers.GetCodeBehindClassName(this);

        public string GetImportCodeBehindStatement() => JsCodeBehindExportHelpers.GetImportCodeBehindStatement(this);

        public override bool IsMethodHasImplementation(IActionImplementationMethodExport method) => method.Type == ActionImplementationMethodType.Action;

        public override IEnumerable<ActionImplementationMethodExport<ServerActionImplementation, ServerActionImplementationExport>> GetMethods(ServerActionImplementationExport implementation, IExportDataTypeManager typesManager, bool includePrivate)
        {
            // When private implementations are not wanted, a private one yields nothing at all,
            // not even its wait-message method.
            if (!includePrivate && implementation.IsPrivate())
            {
                yield break;
            }

            // The base's methods come first, in the order the base yields them.
            foreach (var method in base.GetMethods(implementation, typesManager, includePrivate))
            {
                yield return method;
            }

            // The wait-message method always comes last for a listed implementation. Its signature
            // is built by GetMethodSignature with the Message parameter usage.
            yield return new ActionImplementationGetWaitMessageMethodExport<ServerActionImplementation, ServerActionImplementationExport>(GetMethodSignature(implementation, typesManager, ActionParameterUsingType.Message));
        }
    }
}
