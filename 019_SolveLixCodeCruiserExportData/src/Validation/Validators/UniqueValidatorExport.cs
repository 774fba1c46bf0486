/*
 * Validator export data: name and condition go to the base constructor, while the entity name and
 * the field stay null until their setters assign them.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Export.Data.Validation.Validators
{
	public sealed class UniqueValidatorExport : ValidatorExport
	{
		public UniqueValidatorExport(string name,  string condition) : base(name,  condition)
		{
		}

		public string EntityName
		{
			get;
			set;
		}

		public IEntityField Field { get; set; }
	}
}
