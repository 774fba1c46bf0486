/*
 * Wizard contexts publish a Changed event. The generic form with an observable Object watches that
 * object: assigning Object moves the PropertyChanged subscription from the old object to the new
 * one. Both an assignment and any property change of the object are turned into Changed, with
 * arguments built by the subclass's GetContextChanges.
 */
using System;
using System.ComponentModel;

namespace SolveLix.ViewModels.Wizards
{
    public class WizardContext<TContextChanges> : IWizardContext<TContextChanges>
        where TContextChanges : WizardContextChangedEventArgs
    {
        public event EventHandler<TContextChanges> Changed;

        protected virtual void OnChanged(TContextChanges e)
        {
            Changed?.Invoke(this, e);
        }
    }

    public abstract class WizardContext<T, TContextChanges> : WizardContext<TContextChanges>
        where T : INotifyPropertyChanged
        where TContextChanges : WizardContextChangedEventArgs
    {
        private T _obj;

        protected abstract TContextChanges GetContextChanges(PropertyChangedEventArgs e);

        public T Object
        {
            get
            {
                return _obj;
            }
            set
            {
                // Unsubscribing first means reassigning the same object does not leave a duplicate
                // handler.
                if (_obj != null)
                {
                    _obj.PropertyChanged -= Obj_PropertyChanged;
                }

                _obj = value;

                if (_obj != null)
                {
                    _obj.PropertyChanged += Obj_PropertyChanged;
                }

                // Raised on every assignment, including null or the same object, with a null
                // argument to signal replacement rather than a single property change.
                OnChanged(GetContextChanges(null));
            }
        }

        private void Obj_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the property event so subclasses can name the changed property in their
            // arguments.
            OnChanged(GetContextChanges(e));
        }
    }
}
