/*
 * Lists the kinds of member an input can bind to, with None as the zero default.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
	public enum InputMemberType
	{
		None = 0,
		WizardDefault,
		WizardParameter,
		EntityKey,
		ActionParameter,
		ContextProperty,
		CustomTypeProperty,
		ScreenParameter
	}
}
