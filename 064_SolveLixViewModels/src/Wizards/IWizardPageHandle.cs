using System.ComponentModel;

namespace SolveLix.ViewModels.Wizards
{
    /// <summary>
    /// All members are read-only here; implementations own the page state and its change
    /// notifications.
    /// </summary>
    public interface IWizardPageHandle : INotifyPropertyChanged
    {

        /// <summary>
        /// Gets the value indicating that the wizard page is enabled or not.
        /// </summary>
        bool Enabled { get;  }

        /// <summary>
        /// Gets the value indicating that the wizard page is visible or not.
        /// </summary>
        bool Visible { get;  }

        /// <summary>
        /// Gets the value indicating that the wizard page content is valid.
        /// </summary>
        bool Valid { get;  }

        /// <summary>
        /// Gets the wizard view model for the wizard page.
        /// </summary>
        IWizardPageViewModel ViewModel { get; }
    }
}
