/*
 * Change arguments naming one property of the wizard object; the shared Empty instance has a null
 * name and marks a whole-object replacement.
 */
namespace SolveLix.ViewModels.Wizards
{
    public class ObjectWizardContextChangedEventArgs : WizardContextChangedEventArgs
    {
        public static readonly ObjectWizardContextChangedEventArgs Empty = new ObjectWizardContextChangedEventArgs();

        private ObjectWizardContextChangedEventArgs()
        {
        }

        public ObjectWizardContextChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
