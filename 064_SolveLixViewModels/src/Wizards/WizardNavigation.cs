using System.Linq;

namespace SolveLix.ViewModels.Wizards
{
    /// <summary>
    /// One navigation step, not combinable. It lacks WizardButton's Finish and Close, and here None
    /// means the wizard can be completed.
    /// </summary>
    public enum WizardNavigation
    {
        /// <summary>
        /// Wizard can be completed from current page.
        /// </summary>
        None,

        /// <summary>
        /// Navigate to a next page.
        /// </summary>
        Next,
        
        /// <summary>
        /// Navigate to the previous page.
        /// </summary>
        Back,

        /// <summary>
        /// Finish current page. Wizard navigates to the last page.
        /// </summary>
        OK,

        /// <summary>
        /// Finish wizard with negative result.
        /// </summary>
        Cancel
    }
}
