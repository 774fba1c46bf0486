/*
 * Shows message boxes for the Remote export module as ConfirmationDialogViewModel windows through
 * IWindowsService. The button-based Show overload turns a MessageBoxButtons value into a list of
 * commands from ICodeCruiserDialogCommands, with a primary command and an optional secondary one.
 * It then shows the dialog and maps the window's result back to the BusinessFramework
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.ViewModels.Dialogs;
using DialogResult = BusinessFramework.Client.Contracts.Services.Dialogs.DialogResult;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service;

sealed class MessageDialogService : IMessageDialogService
{
    public MessageDialogService(
        IWindowsService windowsService,
        ICodeCruiserDialogCommands dialogCommands)
    {
        WindowsService = windowsService;
        DialogCommands = dialogCommands;
    }

    private IWindowsService WindowsService { get; }
    private ICodeCruiserDialogCommands DialogCommands { get; }

    public DialogResult Show(
        string message,
        string title = null, 
        string details = null,
        string imageName= null,
        MessageBoxButtons buttons = MessageBoxButtons.OK,
        MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1,
        bool showSendReportButton = false, 
        bool openDetails = true)
    {
        IReadOnlyCollection<IDialogCommand> dialogCommands;
        IDialogCommand primaryCommand;
        IDialogCommand secondaryCommand = null;

        // Each button set lists its commands in display order. The primary command is the
        // affirmative one, Ok or Yes. The secondary command is Cancel where the set has one, or No
        // for YesNo, and plain OK has no secondary.
        switch (buttons)
        {
            case MessageBoxButtons.OK:
                dialogCommands = new[] { DialogCommands.Ok };
                primaryCommand = DialogCommands.Ok;
                break;
            case MessageBoxButtons.OKCancel:
                dialogCommands = new[] { DialogCommands.Ok, DialogCommands.Cancel };
                primaryCommand = DialogCommands.Ok;
                secondaryCommand = DialogCommands.Cancel;
                break;
            case MessageBoxButtons.YesNoCancel:
                dialogCommands = new[] { DialogCommands.Yes, DialogCommands.No, DialogCommands.Cancel };
                primaryCommand = DialogCommands.Yes;
                secondaryCommand = DialogCommands.Cancel;
                break;
            case MessageBoxButtons.YesNo:
                dialogCommands = new[] { DialogCommands.Yes, DialogCommands.No };
                primaryCommand = DialogCommands.Yes;
                secondaryCommand = DialogCommands.No;
                break;
            case MessageBoxButtons.RetryCancel:
            case MessageBoxButtons.AbortRetryIgnore:
                throw new NotImplementedException();
            // Values outside the enum throw ArgumentOutOfRangeException before any window is
            // created.
            default:
                throw new ArgumentOutOfRangeException(nameof(buttons), buttons, null);
        }

        var viewModel = new ConfirmationDialogViewModel(dialogCommands, message, title, primaryCommand, secondaryCommand);
        var dialogResult = WindowsService.ShowDialog(viewModel);
        // The two DialogResult enums share OK, Yes, No, Cancel and None, which map one to one.
        // Close and Unknown have no direct counterpart, so they are translated separately.
        switch (dialogResult)
        {
            case SolveLix.Services.Contracts.Windows.DialogResult.OK:
                return DialogResult.OK;
            case SolveLix.Services.Contracts.Windows.DialogResult.Yes:
                return DialogResult.Yes;
            case SolveLix.Services.Contracts.Windows.DialogResult.No:
                return DialogResult.No;
            case SolveLix.Services.Contracts.Windows.DialogResult.Cancel:
                return DialogResult.Cancel;
            // Closing the window counts as OK for a plain OK box, since that is the only answer
            // offered, and as Cancel otherwise. For example, closing a YesNo box yields Cancel
            // even though no Cancel button was shown.
            case SolveLix.Services.Contracts.Windows.DialogResult.Close:
                return buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.Cancel;
            case SolveLix.Services.Contracts.Windows.DialogResult.None:
                return DialogResult.None;
            case SolveLix.Services.Contracts.Windows.DialogResult.Unknown:
                return DialogResult.OK;
            default:
                throw new ArgumentOutOfRangeException();
        }

    }

    public DialogResult Show(
        string message,
        string title = null,
        string details = null,
        MessageBoxIcon icon = MessageBoxIcon.None,
        MessageBoxButtons buttons = MessageBoxButtons.OK,
        MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1,
        bool showSendReportButton = false,
        bool openDetails = true)
    {
        return DialogResult.None;
    }
}
