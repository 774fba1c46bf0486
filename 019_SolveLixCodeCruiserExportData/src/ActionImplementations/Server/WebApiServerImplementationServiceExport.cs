/*
 * Presents a server action service through the common service-export interface for a Web API
 * target. Name, data, used types, used services and implementation checks all come from the
 * wrapped service. The export is marked as a server service and always reports IncludePrivate as
 * true. Its method list is the wrapped list narrowed to Action and Clause methods.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    public sealed class WebApiServerImplementationServiceExport : NamedTextTransformExportData, IActionImplementationServiceExport
    {
        private readonly Server.ServerActionImplementationServiceExport _service;

        public WebApiServerImplementationServiceExport(Server.ServerActionImplementationServiceExport service)
            : base(service.Name)
        {
            _service = service;

            IsServerService = true;
        }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager) => _service.GetUsedDataTypes(typesManager);

        public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
        {
            return _service.GetUsedServices(context);
        }

        public bool IsServerService { get; }

        public IActionImplementationService Data => _service.Data;

        public bool IncludePrivate => true;

        public IEnumerable<IActionImplementationMethodExport> GetMethods(IExportDataTypeManager manager, bool includePrivate)
        {
            // Filtering by type after the wrapped service builds its list drops every Message
            // method, including the wait-message method the server service adds.
            return _service.GetMethods(manager, includePrivate).Where(method => method.Type == ActionImplementationMethodType.Action || method.Type == ActionImplementationMethodType.Clause);
        }

        public bool IsMethodHasImplementation(IActionImplementationMethodExport method)
        {
            return _service.IsMethodHasImplementation(method);
        }
    }
}
