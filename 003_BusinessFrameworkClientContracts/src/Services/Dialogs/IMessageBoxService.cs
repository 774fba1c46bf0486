/*
 * Contract, tagged with the singleton lifetime, for message boxes: error, warning and information
 * helpers, a general confirmation and a delete confirmation that return bool, and ShowMessage
 * calls that return the chosen button as DialogResult.
 */
using System;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IMessageBoxService
{
    void ShowError(string message, string description = null, Exception exception = null, bool openDetails = true);

    void ShowWarning(string message, string description = null);

    void ShowInformation(string message, string description = null);

    bool ShowConfirmation(string message, string title = null, string description = null, string imageName = null, bool cancelByDefault = false);

    bool ShowDeleteConfirmation();

    DialogResult ShowMessage(string message, string title = null, string description = null, string imageName = null, MessageBoxButtons buttons = MessageBoxButtons.OK);

    /// <summary>
    /// The type of the fourth argument picks the overload: a MessageBoxIcon value selects this one,
    /// and a string imageName selects the overload above.
    /// </summary>
    DialogResult ShowMessage(string message, string title = null, string description = null, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxButtons buttons = MessageBoxButtons.OK);
}
