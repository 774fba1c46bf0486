/*
 * Wizard outcome: two read-only completion flags and a settable WizardResultType.
 */
namespace BusinessFramework.Client.Contracts.Wizards;

public interface IWizardResult
{
    bool Complete { get; }

    bool SaveToServerComplete { get; }

    WizardResultType Type { get; set; }
}
