/*
 * Action export backed by a custom implementation. It adds the service that hosts the
 * implementation, its name, the blocks it depends on and the parameter declarations.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;

public interface ICustomActionExport: IActionExport
{
    IActionImplementation Implementation { get; }

    UsedService CustomService { get; }

    string CustomActionName { get; }

    List<string> DependsOnBlocks { get; }

    IReadOnlyCollection<InputDeclaration> Parameters { get; }

    /// <summary>
    /// The text returned depends on the usage kind requested.
    /// </summary>
    string GetParameters(ActionParameterUsingType usage);
}
