/*
 * Base for dialog content that turns a DialogButtons preset into a command list plus default and
 * cancel commands, or takes these directly. The preset constructor resolves all three through the
 * static helpers and chains to the main constructor. Custom layout can only be turned on through
 * the main constructor. Virtual hooks let a subclass disable a button, judge a press and block
 * window closing.
 */
using System;
using System.Collections.Generic;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.ViewModels.Dialogs
{
    public abstract class StandardDialogContentViewModel : NotifyObject, IStandardDialogContentViewModel
    {
        private static IDialogCommand[] GetCommands(IDialogCommands commands, DialogButtons buttons)
        {
            switch (buttons)
            {
                case DialogButtons.None:
                    // None yields a null list rather than an empty one, so Commands can be null.
                    return null;
                case DialogButtons.Ok:
                    return new IDialogCommand[] { commands.Ok };
                case DialogButtons.OkCancel:
                    return new IDialogCommand[] { commands.Ok, commands.Cancel };
                case DialogButtons.OkCancelApply:
                    return new IDialogCommand[] { commands.Ok, commands.Cancel, commands.Apply };
                case DialogButtons.YesNo:
                    return new IDialogCommand[] { commands.Yes, commands.No };
                case DialogButtons.YesNoCancel:
                    return new IDialogCommand[] { commands.Yes, commands.No, commands.Cancel };
                default:
                    // Any value outside the listed presets throws, and the same holds in the two
                    // helpers below.
                    throw new ArgumentOutOfRangeException(nameof(buttons), buttons, null);
            }
        }

        private static IDialogCommand GetDefaultCommand(IDialogCommands commands, DialogButtons buttons)
        {
            switch (buttons)
            {
                case DialogButtons.None:
                    // No buttons means no default command.
                    return null;
                case DialogButtons.Ok:
                case DialogButtons.OkCancel:
                case DialogButtons.OkCancelApply:
                    return commands.Ok;
                case DialogButtons.YesNo:
                case DialogButtons.YesNoCancel:
                    return commands.Yes;
                default:
                    throw new ArgumentOutOfRangeException(nameof(buttons), buttons, null);
            }
        }

        private static IDialogCommand GetCancelCommand(IDialogCommands commands, DialogButtons buttons)
        {
            switch (buttons)
            {
                case DialogButtons.None:
                case DialogButtons.YesNo:
                    return null;
                // With only an Ok button, the cancel action is the Ok command itself, so
                // dismissing the dialog reports Ok. YesNo has no cancel command at all.
                case DialogButtons.Ok:
                    return commands.Ok;
                case DialogButtons.OkCancel:
                case DialogButtons.YesNoCancel:
                case DialogButtons.OkCancelApply:
                    return commands.Cancel;
                default:
                    throw new ArgumentOutOfRangeException(nameof(buttons), buttons, null);
            }
        }

        /// <summary>
        /// The helpers run before the main constructor, so a null command set throws for every
        /// preset other than None.
        /// </summary>
        protected StandardDialogContentViewModel(IDialogCommands commands, DialogButtons buttons)
            : this(GetCommands(commands, buttons), GetDefaultCommand(commands, buttons), GetCancelCommand(commands, buttons))
        {
        }

        protected StandardDialogContentViewModel(IReadOnlyCollection<IDialogCommand> commands,
                                                 IDialogCommand                      defaultCommand = null,
                                                 IDialogCommand                      cancelCommand = null,
                                                 bool                                customLayout = false)
        {
            Commands      = commands;
            DefaultCommand = defaultCommand;
            CancelCommand  = cancelCommand;
            CustomLayout   = customLayout;
        }

        public virtual string Header => null;

        public IReadOnlyCollection<IDialogCommand> Commands { get; }

        public IDialogCommand DefaultCommand { get; }

        public IDialogCommand CancelCommand { get; }

        public bool CustomLayout { get; }

        /// <summary>
        /// Every command is enabled unless a subclass overrides this.
        /// </summary>
        public virtual bool CanPress(IDialogCommand command) { return true; }

        public virtual bool Pressed(IDialogCommand command)
        {
            // Результат NotOk означает, что пользователь намерен отказаться от изменения, но сам диалог не закрываем.

            return (int)command.Result != 0xFF && command.Result != DialogResult.NotOk;
        }

        /// <summary>
        /// The window may always close unless a subclass overrides this.
        /// </summary>
        public virtual bool WindowClosing(IDialogCommand command) { return true; }

        private System.Windows.Input.Cursor _cursor;

        public virtual System.Windows.Input.Cursor Cursor { get => _cursor; set { _cursor = value; OnPropertyChanged(nameof(Cursor)); } }
    }
}
