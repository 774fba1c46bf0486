using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolveLix.ViewModels.Wizards
{
    /// <summary>
    /// The bool flags share names with WizardConfiguration bits: ReadOnly 1, StepByStep 2,
    /// LeaveNotValidPageNextOnly 4, LeaveNotValidPageBackOnly 8, CompleteNotValid 16. Example:
    /// StepByStep | LeaveNotValidPage is 2 + 4 + 8 = 14. Because CurrentPageIndex can be -1, guard
    /// against that before using it to index pages.
    /// </summary>
    public interface IWizardViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the current page of the wizard.
        /// </summary>
        IWizardPageHandle CurrentPage { get; }

        /// <summary>
        /// Gets the back button of the wizard.
        /// </summary>
        WizardButtonHandle BackButton { get; }

        /// <summary>
        /// Gets the next button of the wizard.
        /// </summary>
        WizardButtonHandle NextButton { get; }

        /// <summary>
        /// Gets the cancel button of the wizard.
        /// </summary>
        WizardButtonHandle CancelButton { get; }

        /// <summary>
        /// Gets the <see cref="WizardConfiguration"/> flag of the instance.
        /// </summary>
        WizardConfiguration Configuration { get; }

        /// <summary>
        /// Gets the value indicating that wizard is in the read only mode.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Gets the value indicating that wizard will navigate to the next step only if it is configured so.
        /// </summary>
        bool StepByStep { get; }

        /// <summary>
        /// Gets the value indicating that wizard will navigate to the next page if the current page is not valie, but was visible and enabled.
        /// </summary>
        bool LeaveNotValidPageNextOnly { get; }

        /// <summary>
        /// Gets the value indicating that wizard will navigate to the back page if the current page is not valie, but was visible and enabled
        /// </summary>
        bool LeaveNotValidPageBackOnly { get; }

        /// <summary>
        /// Gets the value indicating that wizard can be completed if not valid pages are skipped (<see cref="LeaveNotValidPageNextOnly"/>).
        /// </summary>
        bool CompleteNotValid { get; }

        /// <summary>
        /// Gets the index of the current page. -1, if OK/Cancel button is active.
        /// </summary>
        int CurrentPageIndex { get; }
    }
}
