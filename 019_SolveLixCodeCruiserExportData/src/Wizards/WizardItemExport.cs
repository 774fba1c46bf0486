/*
 * Pairs a code name with an optional applicable condition; a null or empty condition counts as
 * absent.
 */
namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
	public class WizardItemExport
	{
		public string CodeName { get; set; }

		public string ApplicableCondition { get; set; }

		public bool HasApplicableCondition
		{
			get
			{
				return !string.IsNullOrEmpty(ApplicableCondition);
			}
		}
	}
}
