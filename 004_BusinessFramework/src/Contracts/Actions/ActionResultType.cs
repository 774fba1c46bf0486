/*
 * Lists the outcomes an ActionResult can report.
 */
namespace BusinessFramework.Contracts.Actions
{
	public enum ActionResultType
	{
		/// <summary>
		/// None is zero, so a result whose Type was never set reads as None rather than Success.
		/// </summary>
		None = 0,
		Success,
		Fail,
		Canceled
	}
}
