/*
 * Non-generic view of an action implementation export that exposes the underlying implementation
 * data.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations;

public interface IActionImplementationExport : IExportDataTypeConsumer, IDependencyInjectionObject
{
    ActionImplementation Data { get; }
}
