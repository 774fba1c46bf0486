using System;

namespace SolveLix.CodeCruiser.Export.Data.Validation.Validators
{
	/// <summary>
	/// One generated validator method; a name ending in "Async" marks an asynchronous check, as
	/// the unique check is registered.
	/// </summary>
	public abstract class ValidatorExport : IValidatorExport
	{
		protected ValidatorExport(string name, string condition)
		{
			Name = name;
			Condition = condition;
		}

		public bool IsAsync => Name.EndsWith("Async", StringComparison.Ordinal);
		public string Name { get; }
		public string Condition { get; }
		public bool HasCondition => !string.IsNullOrWhiteSpace(Condition);
	}

	public sealed class RequiredValidatorExport : ValidatorExport
	{
		public RequiredValidatorExport(string name, string condition) : base(name, condition)
		{
		}

		/// <summary>
		/// A blank string also fails the check.
		/// </summary>
		public bool WhitespaceStringRestricted { get; set; }
	}
}
