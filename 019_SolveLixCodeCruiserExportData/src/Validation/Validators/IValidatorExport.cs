/*
 * Describes one exported validator: its name, an optional condition, and whether it runs
 * asynchronously.
 */
namespace SolveLix.CodeCruiser.Export.Data.Validation.Validators
{
	public interface IValidatorExport
	{
		bool IsAsync { get; }
		string Name { get; }
		string Condition { get; }
		bool HasCondition { get; }
	}
}
