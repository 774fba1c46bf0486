/*
 * Binds one wizard button to its command state. Enabled and Visible together decide CanExecute,
 * and changing either raises CanExecuteChanged and PropertyChanged. Execute passes the handle's
 * current Button value to the callback given at construction. Caption returns the handle itself
 * and is re-announced whenever Button or CustomCaption changes.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace SolveLix.ViewModels.Wizards
{
    public class WizardButtonHandle : NotifyObject, ICommand
    {
        public WizardButtonHandle(Action<WizardButton> buttonAction)
        {
            _buttonAction = buttonAction;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enabled = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _visible = true;

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            internal set
            {
                // Skipping unchanged values avoids redundant CanExecuteChanged events, which make
                // command sources query CanExecute again.
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                // Raised before PropertyChanged so bound command sources see the new
                // executability.
                OnCanExecuteChanged();
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            internal set
            {
                if (_visible == value)
                {
                    return;
                }

                _visible = value;
                // Visibility also affects CanExecute, so it raises CanExecuteChanged as well.
                OnCanExecuteChanged();
                OnPropertyChanged(nameof(Visible));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WizardButton _button;

        public WizardButton Button
        {
            get
            {
                return _button;
            }
            internal set
            {
                if (_button == value)
                {
                    return;
                }

                _button = value;
                OnPropertyChanged(nameof(Button));
                // Caption depends on Button, so its notification is raised too, letting Caption
                // bindings re-read the handle.
                OnPropertyChanged(nameof(Caption));
            }
        }

        private readonly Action<WizardButton> _buttonAction;
        private string _customCaption;

        public string CustomCaption
        {
            get
            {
                return _customCaption;
            }
            set
            {
                // Unlike the other setters, no equality check; each assignment notifies both
                // CustomCaption and Caption.
                _customCaption = value;
                OnPropertyChanged(nameof(CustomCaption));
                OnPropertyChanged(nameof(Caption));
            }
        }

        public WizardButtonHandle Caption
        {
            get
            {
                // Returns the handle itself, so a Caption binding receives the whole handle and is
                // refreshed through the Caption notifications.
                return this;
            }
        }

        public override string ToString()
        {
            // For example, a hidden but enabled Next button reads "Next Visible: False, Enabled:
            // True".
            return $"{Button} Visible: {Visible}, Enabled: {Enabled}";
        }

        #region ICommand
        public event EventHandler CanExecuteChanged;

        private void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter)
        {
            // Both flags must be true; a visible but disabled button, or an enabled but hidden
            // one, cannot execute.
            return Visible && Enabled;
        }

        public void Execute(object parameter)
        {
            // Does not check CanExecute itself, and ignores the parameter; the current Button
            // value identifies which button was pressed.
            _buttonAction(Button);
        }
        #endregion
    }
}
