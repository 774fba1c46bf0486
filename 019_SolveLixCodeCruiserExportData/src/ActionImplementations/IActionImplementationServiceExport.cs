/*
 * Contract for exporting an action implementation service. It exposes the service data, produces
 * the methods to generate, and decides which of them get an implementation.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations;

public interface IActionImplementationServiceExport: INamedTextTransformExportData, IExportDataTypeConsumer, IDependencyInjectionObject
{
    IActionImplementationService Data { get; }

    bool IncludePrivate { get; }

    /// <summary>
    /// The includePrivate argument lets callers choose whether private methods are part of the
    /// enumeration. The manager is passed to resolve data types.
    /// </summary>
    IEnumerable<IActionImplementationMethodExport> GetMethods(IExportDataTypeManager manager, bool includePrivate);
    /// <summary>
    /// Implementations decide per method type; the client version, for example, answers true only
    /// for Action methods.
    /// </summary>
    bool IsMethodHasImplementation(IActionImplementationMethodExport method);
}
