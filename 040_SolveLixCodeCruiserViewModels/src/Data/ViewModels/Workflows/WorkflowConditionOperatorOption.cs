namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

/// <summary>
/// A condition operator: the code stored in the filter JSON and the name shown to the user.
/// </summary>
public sealed record WorkflowConditionOperatorOption(string Code, string DisplayName);
