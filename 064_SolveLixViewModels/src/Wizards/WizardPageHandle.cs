/*
 * Wraps one wizard page view model with its position and its computed Enabled, Visible and Valid
 * flags, each raising PropertyChanged only when its value actually changes. Initialize forwards
 * the context to the page. RefreshStatus lets the page absorb context changes, then asks it for
 * visibility, availability and validity.
 */
using System;

namespace SolveLix.ViewModels.Wizards
{
    public sealed class WizardPageHandle<TPageKey, TPage, TContext, TContextChanges> : NotifyObject, IWizardPageHandle
        where TPage : WizardPageViewModel<TPageKey, TContext, TContextChanges>
    {
        /// <summary>
        /// Internal constructor: handles are created only inside this assembly; all three flags
        /// start false until the first RefreshStatus.
        /// </summary>
        internal WizardPageHandle(int index, TPage viewModel)
        {
            Index = index;
            ViewModel = viewModel;
        }

        public int Index { get; private set; }

        private bool _enabled;

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        private bool _visible;

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (_visible == value)
                {
                    return;
                }

                _visible = value;
                OnPropertyChanged(nameof(Visible));
            }
        }

        private bool _valid;

        public bool Valid
        {
            get
            {
                return _valid;
            }
            set
            {
                if (_valid == value)
                {
                    return;
                }

                _valid = value;
                OnPropertyChanged(nameof(Valid));
            }
        }

        /// <summary>
        /// Reads the key from the wrapped view model instead of storing a copy.
        /// </summary>
        public TPageKey Key
        {
            get
            {
                return ViewModel.Key;
            }
        }

        IWizardPageViewModel IWizardPageHandle.ViewModel
        {
            get
            {
                return ViewModel;
            }
        }

        public TPage ViewModel { get; private set; }

        internal void Initialize(TContext context, bool readOnly)
        {
            // Forwards the readOnly flag into the page's second Initialize parameter.
            ViewModel.Initialize(context, readOnly);
        }

        internal void RefreshStatus(TContextChanges changes)
        {
            // Applied first so the page's state reflects the changes before its visibility,
            // enabled and validity checks run.
            ViewModel.ApplyContextChanges(changes);
            Visible = ViewModel.GetIsVisible(changes);
            // Short-circuit: when hidden, GetIsEnabled and Validate are not called and both flags
            // become false; for example, GetIsVisible false gives Enabled false and Valid false.
            Enabled = Visible && ViewModel.GetIsEnabled(changes);
            Valid = Visible && ViewModel.Validate(changes);
        }
    }
}
