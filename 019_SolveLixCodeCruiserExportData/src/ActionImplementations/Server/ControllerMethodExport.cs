/*
 * Pairs a server action's service Do method with the controller method signature that the
 * controller export builds for the same action. Both values are set only by the constructor.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Common;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    public sealed class ControllerMethodExport
    {
        public ControllerMethodExport(ActionImplementationMethodExport<ServerActionImplementation, ServerActionImplementationExport> serviceMethod, MethodSignature<ServerActionImplementationExport> controllerMethod)
        {
            ServiceMethod = serviceMethod;
            ControllerMethod = controllerMethod;
        }

        public ActionImplementationMethodExport<ServerActionImplementation, ServerActionImplementationExport> ServiceMethod { get; private set; }

        public MethodSignature<ServerActionImplementationExport> ControllerMethod { get; private set; }
    }
}
