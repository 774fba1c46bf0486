/*
 * Validator export data: name and condition go to the base constructor, while the pattern and the
 * case flag stay null and false until set.
 */
namespace SolveLix.CodeCruiser.Export.Data.Validation.Validators
{
	public sealed class RegExValidatorExport : ValidatorExport
	{
		public RegExValidatorExport(string name, string condition) : base(name, condition)
		{
		}

		public string Pattern { get; set; }
		public bool CaseInsensitive { get; set; }
	}
}
