using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

/// <summary>
/// One row of a stage condition: member, operator code (see <see cref="WorkflowConditionFormat.OperatorOptions"/>) and value.
/// </summary>
public sealed class WorkflowConditionRule : NotifyObject
{
	private string? _member;
	private string _operator = "equal";
	private string? _value;

	public string? Member
	{
		get => _member;
		set { _member = value; OnPropertyChanged(); }
	}

	public string Operator
	{
		get => _operator;
		set { _operator = value; OnPropertyChanged(); }
	}

	public string? Value
	{
		get => _value;
		set { _value = value; OnPropertyChanged(); }
	}

	/// <summary>
	/// The rule as read in a condition's description, e.g. "a равно 1".
	/// </summary>
	public string Summary => $"{Member} {WorkflowConditionFormat.OperatorDisplayName(Operator)} {Value}".TrimEnd();
}
