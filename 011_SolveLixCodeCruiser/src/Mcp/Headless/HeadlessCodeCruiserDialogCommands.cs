/*
 * Supplies inert dialog commands so viewmodels can run without any UI.
 * HeadlessCodeCruiserDialogCommands builds one HeadlessDialogCommand per property in its
 * constructor, and each command carries a fixed name and DialogResult. The commands can always
 * execute, do nothing when executed, and notify listeners only when RaiseCanExecuteChanged is
 * called. Nothing is shared between instances, so each dialog-commands object owns its own set of
 * command objects.
 */
using System.Windows.Input;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.Mcp.Headless;

/// <summary>
/// Stub <see cref="ICustomCommand"/> backed by a known
/// <see cref="DialogResult"/> value. Used by CC-V2-022 to populate the
/// <see cref="ICodeCruiserDialogCommands"/> sentinel commands so the headless
/// viewmodels can attach <c>SetCommands(CommandResult, ...)</c> listeners on
/// their dialog windows. <see cref="ICommand.Execute"/> is a no-op
/// because the headless context never opens a WPF dialog.
/// </summary>
internal sealed class HeadlessDialogCommand : IDialogCommand, ICustomCommand
{
    /// <summary>
    /// Name and Result are fixed at construction. Name also serves as DisplayName, so it is the
    /// only label a caller sees.
    /// </summary>
    public HeadlessDialogCommand(string name, DialogResult result)
    {
        Name = name;
        Result = result;
    }

    public string Name { get; }

    public DialogResult Result { get; }

    public CommandType Type
    {
        get { return CommandType.Custom; }
    }

    public string Image
    {
        get { return string.Empty; }
    }

    public string DisplayName
    {
        get { return Name; }
    }

    /// <summary>
    /// Only RaiseCanExecuteChanged fires this event. Because CanExecute always returns true, a
    /// re-query by listeners gets true again.
    /// </summary>
    public event System.EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public void Execute(object parameter)
    {
        // Intentionally empty for headless CC-V2-022.
    }

    public void RaiseCanExecuteChanged()
    {
        // The null-conditional invoke means that calling this with no subscribers does nothing.
        CanExecuteChanged?.Invoke(this, System.EventArgs.Empty);
    }
}

/// <summary>
/// Concrete <see cref="ICodeCruiserDialogCommands"/> implementation that
/// returns identity-keyed <see cref="ICommand"/> instances for each named
/// command.
/// </summary>
internal sealed class HeadlessCodeCruiserDialogCommands : ICodeCruiserDialogCommands
{
    /// <summary>
    /// The OK default applies only when no result is passed, and every call in the constructor
    /// passes one explicitly.
    /// </summary>
    private static HeadlessDialogCommand Cmd(string name, DialogResult result = DialogResult.OK)
    {
        return new HeadlessDialogCommand(name, result);
    }

    public HeadlessCodeCruiserDialogCommands()
    {
        // Several commands share a result: Ok, Yes, Save and others carry OK, while SaveAs, Reset
        // and Stop carry Retry. A listener must therefore tell them apart by instance or Name, not
        // by Result. Each new instance of this class creates fresh command objects, so the same
        // property on two instances refers to different objects.
        Ok = Cmd("Ok", DialogResult.OK);
        Yes = Cmd("Yes", DialogResult.OK);
        No = Cmd("No", DialogResult.No);
        Cancel = Cmd("Cancel", DialogResult.Cancel);
        Apply = Cmd("Apply", DialogResult.Ignore);
        Save = Cmd("Save", DialogResult.OK);
        SaveAs = Cmd("SaveAs", DialogResult.Retry);
        Discard = Cmd("Discard", DialogResult.No);
        CleanUp = Cmd("CleanUp", DialogResult.OK);
        Preview = Cmd("Preview", DialogResult.OK);
        Export = Cmd("Export", DialogResult.OK);
        Import = Cmd("Import", DialogResult.OK);
        Reset = Cmd("Reset", DialogResult.Retry);
        Stop = Cmd("Stop", DialogResult.Retry);
        Close = Cmd("Close", DialogResult.OK);
        DownloadLatestVersion = Cmd("DownloadLatestVersion", DialogResult.OK);
        ShowChangeLog = Cmd("ShowChangeLog", DialogResult.Ignore);
        RemindLater = Cmd("RemindLater", DialogResult.No);
        OpenInBrowser = Cmd("OpenInBrowser", DialogResult.Ignore);
        SignIn = Cmd("SignIn", DialogResult.OK);
    }

    public IDialogCommand Ok { get; }

    public IDialogCommand Yes { get; }

    public IDialogCommand No { get; }

    public IDialogCommand Cancel { get; }

    public IDialogCommand Apply { get; }

    public IDialogCommand Save { get; }

    public IDialogCommand SaveAs { get; }

    public IDialogCommand Discard { get; }

    public IDialogCommand CleanUp { get; }

    public IDialogCommand Preview { get; }

    public IDialogCommand Export { get; }

    public IDialogCommand Import { get; }

    public IDialogCommand Reset { get; }

    public IDialogCommand Stop { get; }

    public IDialogCommand Close { get; }

    public IDialogCommand DownloadLatestVersion { get; }

    public IDialogCommand ShowChangeLog { get; }

    public IDialogCommand RemindLater { get; }

    public IDialogCommand OpenInBrowser { get; }

    public IDialogCommand SignIn { get; }
}
