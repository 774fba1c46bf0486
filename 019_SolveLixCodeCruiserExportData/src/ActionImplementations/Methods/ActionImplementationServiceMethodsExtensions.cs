/*
 * Builds the generated method names for an implementation by appending a fixed suffix to its code
 * name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;

public static class ActionImplementationServiceMethodsExtensions
{
    public static string GetCanExecuteClauseMethodName(this IActionImplementation implementation)
    {
        // For example, "Save" gives "SaveCanExecute".
        return implementation.CodeName + "CanExecute";
    }

    public static string GetConfirmMessageMethodName(this IActionImplementation implementation)
    {
        // For example, "Save" gives "SaveGetConfirmMessage".
        return implementation.CodeName + "GetConfirmMessage";
    }

    /// <summary>
    /// Defined only for server implementations. For example, "Save" gives "SaveGetWaitMessage".
    /// </summary>
    public static string GetWaitMessageMethodName(this IServerActionImplementation implementation)
    {
        return implementation.CodeName + "GetWaitMessage";
    }
}
