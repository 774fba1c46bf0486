/*
 * Holds the caption and optional description text of a wizard page and raises PropertyChanged
 * whenever either is assigned, so views bound to the page content update.
 */
namespace SolveLix.ViewModels.Wizards
{
    public class CommonWizardPageContent : WizardPageContent
    {
        public CommonWizardPageContent(string caption, string description = null)
        {
            // Goes through the setters, so change notifications fire during construction, before
            // anyone can be subscribed.
            Caption = caption;
            Description = description;
        }

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                // Setters do not compare values; reassigning an identical string still notifies.
                _caption = value;
                OnPropertyChanged(nameof(Caption));
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        private string _caption;
        private string _description;
    }
}
