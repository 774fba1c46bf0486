using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import;

/// <summary>
/// Arguments for the context changed event.
/// </summary>
public sealed class ImportWizardContextChangedEventArgs : WizardContextChangedEventArgs
{
    /// <summary>
    /// Create new instance of <see cref="ImportWizardContextChangedEventArgs"/>.
    /// </summary>
    /// <param name="change"></param>
    public ImportWizardContextChangedEventArgs(ImportWizardContextChanges change)
    {
        // Pages compare this value to decide whether to rebuild; a null args object is treated by
        // them as "everything changed".
        Change = change;
    }

    /// <summary>
    /// The context change.
    /// </summary>
    public ImportWizardContextChanges Change { get; private set; }
}
