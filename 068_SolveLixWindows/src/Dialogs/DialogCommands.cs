using System;
using System.Windows.Input;
using SolveLix.Common.Resources;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Windows.Commands;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// The standard dialog buttons; derived classes add their own through a <see cref="Factory"/>.
/// </summary>
public class DialogCommands : IDialogCommands
{
    public DialogCommands()
    {
        var factory = new Factory(null);
        Ok = factory.Create(DialogResult.OK, "OK");
        Cancel = factory.Create(DialogResult.Cancel, "Cancel");
        Apply = factory.Create(DialogResult.Apply, "Apply");
        Yes = factory.Create(DialogResult.Yes, "Yes");
        No = factory.Create(DialogResult.No, "No");
    }

    public IDialogCommand Ok { get; }

    public IDialogCommand Cancel { get; }

    public IDialogCommand Apply { get; }

    public IDialogCommand Yes { get; }

    public IDialogCommand No { get; }

    /// <summary>
    /// Creates dialog commands whose display text is the string of that name in the resources
    /// class (the name itself without a class or string).
    /// </summary>
    public sealed class Factory
    {
        private readonly Type _resourceType;

        public Factory(Type resourceType)
        {
            _resourceType = resourceType;
        }

        /// <summary>
        /// The gesture presses the command while its dialog is open.
        /// </summary>
        public IDialogCommand Create(DialogResult result, string name, KeyGesture gesture = null)
        {
            return new DialogCommand(name, _resourceType == null ? null : new StringResource(_resourceType, name), result, gesture);
        }
    }
}

/// <summary>
/// A footer command; the dialog showing it handles the press.
/// </summary>
internal sealed class DialogCommand : CustomCommand, IDialogCommand
{
    public DialogCommand(string name, object displayName, DialogResult result, KeyGesture gesture)
        : base(name, displayName, null, null, null)
    {
        Result = result;
        Gesture = gesture;
    }

    public DialogResult Result { get; }

    public KeyGesture Gesture { get; }
}
