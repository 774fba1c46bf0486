/*
 * Disposable wizard over an entity that shows it in a given mode and returns a bool.
 */
using System;

namespace BusinessFramework.Client.Contracts.Wizards;

public interface IEntityWizard<in T> : IEntityWizard, IDisposable
{
    bool ShowWizard(T obj, WizardDialogMode mode);
}
