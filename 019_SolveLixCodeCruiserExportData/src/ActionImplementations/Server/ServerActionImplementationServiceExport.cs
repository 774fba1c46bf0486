/*
 * Server-side service export that includes private actions by default and adds a wait-message
 * method for each action it exports. Only Action methods count as implemented. Clause and Message
 * methods do not, and any other method type throws. When private actions are excluded, GetMethods
 * yields nothing for a private action. Otherwise it yields the base methods followed by the
 * wait-message method.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    [SimpleManagedCodeExportImportFormat]
    public class ServerActionImplementationServiceExport : ActionImplementationServiceExport<Server.ServerActionImplementationExport, ServerActionImplementation, ServerActionImplementationService>
    {
        public ServerActionImplementationServiceExport(ServerActionImplementationService service, Server.ServerActionImplementationExport[] implementations, bool includePrivate = true)
            : base(service, implementations, includePrivate, true)
        {
        }

        /// <summary>
        /// True only when every implementation is private, and also true when there are no
        /// implementations, because All returns true on an empty set.
        /// </summary>
        public bool IsPrivate => Implementations.All(i => i.IsPrivate());

        public override bool IsMethodHasImplementation(IActionImplementationMethodExport method)
        {
            switch (method.Type)
            {
                case ActionImplementationMethodType.Action:
                    return true;
                case ActionImplementationMethodType.Clause:
                case ActionImplementationMethodType.Message:
                    return false;
            }

            // Reached only for a method type outside the three handled cases.
            throw new System.ArgumentOutOfRangeException();
        }

        public override IEnumerable<ActionImplementationMethodExport<ServerActionImplementation, Server.ServerActionImplementationExport>> GetMethods(Server.ServerActionImplementationExport implementation, IExportDataTypeManager typesManager, bool includePrivate)
        {            
            // This is checked before calling the base, so a skipped private action yields no
            // methods at all, not even the wait-message one.
            if (!includePrivate && implementation.IsPrivate())
            {
                yield break;
            }

            foreach (var method in base.GetMethods(implementation, typesManager, includePrivate))
            {
                yield return method;
            }

            // Each server action also gets a waiting-message method, built from a signature for
            // Message usage and added after the base methods.
            yield return new ActionImplementationGetWaitMessageMethodExport<ServerActionImplementation, Server.ServerActionImplementationExport>(GetMethodSignature(implementation, typesManager, ActionParameterUsingType.Message));
        }
    }
}
