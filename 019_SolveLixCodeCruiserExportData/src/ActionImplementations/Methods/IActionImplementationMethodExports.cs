namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;

/// <summary>
/// The action's own method.
/// </summary>
public interface IActionImplementationDoMethodExport : IActionImplementationMethodExport
{
}

/// <summary>
/// The method that tells whether the action can run.
/// </summary>
public interface IActionImplementationCanExecuteClauseMethodExport : IActionImplementationMethodExport
{
}

/// <summary>
/// The method that gives the confirmation message.
/// </summary>
public interface IActionImplementationGetConfirmMessageMethodExport : IActionImplementationGetMessageMethodExport
{
}

/// <summary>
/// The method that gives the waiting message of a server action.
/// </summary>
public interface IActionImplementationGetWaitMessageMethodExport : IActionImplementationGetMessageMethodExport
{
}
