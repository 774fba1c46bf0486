/*
 * Base wizard view model that owns the four navigation buttons and the configuration flags. Each
 * button forwards its click through ButtonClick to the virtual Navigate, which the base answers
 * with false. Changing Configuration calls the virtual Refresh and then announces every
 * flag-derived property. The current page comes from the virtual GetCurrentPage, null in the base.
 * CurrentPageIndex starts at NoPage.
 */
using System.ComponentModel;

namespace SolveLix.ViewModels.Wizards
{
    public class WizardViewModel : NotifyObject, IWizardViewModel
    {
        public const int NoPage = -1;

        /// <summary>
        /// Stores the configuration in the field directly, so Refresh is not called during
        /// construction.
        /// </summary>
        protected WizardViewModel(WizardConfiguration configuration = WizardConfiguration.None)
        {
            _configuration = configuration;
            // ButtonsFactory is virtual and read here, during base construction; an override runs
            // before the derived constructor body, so it must not rely on fields set there.
            InitButtons();
        }

        public IWizardPageHandle CurrentPage
        {
            get
            {
                return GetCurrentPage();
            }
        }

        /// <summary>
        /// Base returns null; CurrentPage only exposes what an override supplies.
        /// </summary>
        internal virtual IWizardPageHandle GetCurrentPage()
        {
            return null;
        }

        private int _currentPageIndex = NoPage;

        public int CurrentPageIndex
        {
            get
            {
                return _currentPageIndex;
            }
            internal set
            {
                // Always notifies, even when the index is unchanged, and also announces a property
                // named "Current" plus CurrentPage, since the page depends on the index.
                _currentPageIndex = value;
                OnPropertyChanged(nameof(CurrentPageIndex));
                OnPropertyChanged("Current");
                OnPropertyChanged(nameof(CurrentPage));
            }
        }

        private WizardConfiguration _configuration;

        public WizardConfiguration Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                // Returns before Refresh and notifications when the flags are unchanged.
                if (_configuration == value)
                {
                    return;
                }

                _configuration = value;
                // Refresh runs before the notifications, so listeners reading the properties see
                // refreshed state.
                Refresh();
                OnPropertyChanged(nameof(Configuration));
                OnPropertiesChanged(nameof(ReadOnly), nameof(StepByStep), nameof(LeaveNotValidPageNextOnly),
                    nameof(LeaveNotValidPageBackOnly), nameof(CompleteNotValid));
            }
        }

        public bool ReadOnly
        {
            get
            {
                // Flag tests: for example, Configuration set to ReadOnly | StepByStep makes
                // ReadOnly and StepByStep true and the other three false.
                return Configuration.HasFlag(WizardConfiguration.ReadOnly);
            }
        }

        public bool StepByStep
        {
            get
            {
                return Configuration.HasFlag(WizardConfiguration.StepByStep);
            }
        }

        public bool LeaveNotValidPageNextOnly
        {
            get
            {
                return Configuration.HasFlag(WizardConfiguration.LeaveNotValidPageNextOnly);
            }
        }

        public bool LeaveNotValidPageBackOnly
        {
            get
            {
                return Configuration.HasFlag(WizardConfiguration.LeaveNotValidPageBackOnly);
            }
        }

        public bool CompleteNotValid
        {
            get
            {
                return Configuration.HasFlag(WizardConfiguration.CompleteNotValid);
            }
        }

        public WizardButtonHandle BackButton { get; private set; }
        public WizardButtonHandle NextButton { get; private set; }
        public WizardButtonHandle OkButton { get; private set; }
        public WizardButtonHandle CancelButton { get; private set; }

        private void InitButtons()
        {
            // Each handle receives the same ButtonClick callback; the Button value assigned next
            // is what Execute hands back, and it tells the buttons apart.
            BackButton = ButtonsFactory.Create(ButtonClick);
            BackButton.Button = WizardButton.Back;

            NextButton = ButtonsFactory.Create(ButtonClick);
            NextButton.Button = WizardButton.Next;

            OkButton = ButtonsFactory.Create(ButtonClick);
            OkButton.Button = WizardButton.OK;

            CancelButton = ButtonsFactory.Create(ButtonClick);
            CancelButton.Button = WizardButton.Cancel;
        }

        protected virtual IWizardButtonHandleFactory ButtonsFactory
        {
            get
            {
                return DefaultWizardButtonHandleFactory.Instance;
            }
        }

        private void ButtonClick(WizardButton button)
        {
            // Converts the button into a navigation request; the boolean result of Navigate is
            // discarded here.
            Navigate(button.ToNavigation());
        }

        public virtual bool Navigate(WizardNavigation navigation)
        {
            // Base performs no navigation and reports false.
            return false;
        }

        protected virtual void Refresh()
        {
        }
    }
}
