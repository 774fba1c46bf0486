/*
 * Specializes wizard contexts whose Object raises PropertyChanged, producing change arguments that
 * carry the changed property name.
 */
using System.ComponentModel;

namespace SolveLix.ViewModels.Wizards
{
    public abstract class ObjectWizardContext<T, TContextChanges> : WizardContext<T, TContextChanges>
        where T : INotifyPropertyChanged
        where TContextChanges : ObjectWizardContextChangedEventArgs
    {
    }

    public sealed class ObjectWizardContext<T> : ObjectWizardContext<T, ObjectWizardContextChangedEventArgs>
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// A null argument comes from assigning Object, and maps to the shared Empty instance,
        /// whose PropertyName is null.
        /// </summary>
        protected override ObjectWizardContextChangedEventArgs GetContextChanges(PropertyChangedEventArgs e)
        {
            return e != null ? new ObjectWizardContextChangedEventArgs(e.PropertyName) : ObjectWizardContextChangedEventArgs.Empty;
        }
    }
}
