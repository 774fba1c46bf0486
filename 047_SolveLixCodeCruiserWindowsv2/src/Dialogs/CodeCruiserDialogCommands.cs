/*
 * Defines the fixed set of dialog commands that CodeCruiser dialogs use. Each command pairs a
 * dialog result with a name string and, for most, a Ctrl key gesture. A single Factory built over
 * the Resources type creates every command once in the constructor. They are exposed as get-only
 * properties, so an instance's commands never change after construction.
 */
using System.Windows.Input;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.Windows.v2.Properties;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs;

public sealed class CodeCruiserDialogCommands : DialogCommands, ICodeCruiserDialogCommands {
    public CodeCruiserDialogCommands() {
        var factory = new Factory(typeof(Resources));

        // Save, Close, DownloadLatestVersion and SignIn all yield DialogResult.OK, so a caller
        // that needs to tell them apart must check which command ran.
        Save = factory.Create(DialogResult.OK, "SaveCommand",
            new KeyGesture(Key.V, ModifierKeys.Control, "Ctrl+V"));
        // SaveAs, Apply, Reset and Stop share DialogResult.None, so the result alone does not tell
        // these apart either.
        SaveAs = factory.Create(DialogResult.None, "SaveAsCommand");
        // Discard is the only command that yields DialogResult.Discard.
        Discard = factory.Create(DialogResult.Discard, "Discard",
            new KeyGesture(Key.D, ModifierKeys.Control, "Ctrl+D"));
        // Preview, Export, Import and CleanUp all return DialogResult.Yes, so the result alone
        // does not tell a caller which was chosen.
        Preview = factory.Create(DialogResult.Yes, "PreviewCommand",
            new KeyGesture(Key.P, ModifierKeys.Control, "Ctrl+P"));
        Export = factory.Create(DialogResult.Yes, "ExportCommand",
            new KeyGesture(Key.E, ModifierKeys.Control, "Ctrl+E"));
        Import = factory.Create(DialogResult.Yes, "Import",
            new KeyGesture(Key.I, ModifierKeys.Control, "Ctrl+I"));

        Apply = factory.Create(DialogResult.None, "Apply",
            new KeyGesture(Key.A, ModifierKeys.Control, "Ctrl+A"));
        Reset = factory.Create(DialogResult.None, "Reset",
            new KeyGesture(Key.R, ModifierKeys.Control, "Ctrl+R"));
        Stop = factory.Create(DialogResult.None, "Stop",
            new KeyGesture(Key.S, ModifierKeys.Control, "Ctrl+S"));
        Close = factory.Create(DialogResult.OK, "Close",
            new KeyGesture(Key.C, ModifierKeys.Control, "Ctrl+C"));
        // CleanUp and the five commands after it get no key gesture, like SaveAs.
        CleanUp = factory.Create(DialogResult.Yes, "CleanUpCommand");
        // ShowChangeLog and OpenInBrowser both yield DialogResult.Ignore.
        ShowChangeLog = factory.Create(DialogResult.Ignore, "ShowChangeLogCommand");
        DownloadLatestVersion = factory.Create(DialogResult.OK, "DownloadLatestVersionCommand");
        // RemindLater is the only command that yields DialogResult.Cancel.
        RemindLater = factory.Create(DialogResult.Cancel, "RemindLaterCommand");
        OpenInBrowser = factory.Create(DialogResult.Ignore, "OpenInBrowserCommand");
        SignIn = factory.Create(DialogResult.OK, "SignInCommand");
    }

    public IDialogCommand Reset { get; }

    public IDialogCommand Apply { get; }

    public IDialogCommand Stop { get; }

    public IDialogCommand Close { get; }

    public IDialogCommand DownloadLatestVersion { get; }

    public IDialogCommand ShowChangeLog { get; }

    public IDialogCommand RemindLater { get; }

    public IDialogCommand OpenInBrowser { get; }

    public IDialogCommand SignIn { get; }

    public IDialogCommand Save { get; }

    public IDialogCommand SaveAs { get; }

    public IDialogCommand CleanUp { get; }

    public IDialogCommand Preview { get; }

    public IDialogCommand Discard { get; }

    public IDialogCommand Export { get; }

    public IDialogCommand Import { get; }
}
