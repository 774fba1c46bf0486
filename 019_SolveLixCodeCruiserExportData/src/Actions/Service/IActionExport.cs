/*
 * Minimal description of an exported action: owner name, action name, input declarations and
 * action type.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service;

public interface IActionExport
{
    string OwnerName { get; }

    string Name { get; }

    InputDeclarations Inputs { get; }

    ActionType ActionType { get; }
}
