/*
 * A value edited in a wizard, with its change status; None is 0.
 */
namespace BusinessFramework.Contracts.Wizard;

public interface IWizardObject
{
	WizardObjectStatus Status { get; }
	object Value { get; }
}

public enum WizardObjectStatus
{
	None = 0, New, Modified, Delete
}
