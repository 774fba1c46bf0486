/*
 * Describes an action that carries an entity key: whether it has one, whether the key is
 * composite, the key inputs and the managed type name.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;

public interface IActionWithEntityKey
{
    /// <summary>
    /// The type name is resolved through the given data-type manager.
    /// </summary>
    string GetEntityKeyManagedTypeName(IExportDataTypeManager manager);

    bool IsMultiKey { get; }

    bool HasKey { get; }

    IReadOnlyCollection<InputDeclaration> Keys { get; }
}
