/*
 * Page view models for wizards that edit a single observable object. The five-parameter form lets
 * a subclass choose its own context and change argument types. The three-parameter form fixes them
 * to ObjectWizardContext<T> and ObjectWizardContextChangedEventArgs.
 */
using System.ComponentModel;

namespace SolveLix.ViewModels.Wizards
{
    public class ObjectWizardPageViewModel<TPageKey, T, TContent, TContext, TContextChanges> : 
        WizardPageViewModel<TPageKey, TContent, TContext, TContextChanges> where T : INotifyPropertyChanged
        where TContent : WizardPageContent
        where TContext : ObjectWizardContext<T, TContextChanges>
        where TContextChanges : ObjectWizardContextChangedEventArgs
    {
        public ObjectWizardPageViewModel(TPageKey key, TContent content) : base(key, content)
        {
        }

        public T Object
        {
            get
            {
                // Context is only set by Initialize, so reading Object before that throws
                // NullReferenceException.
                return Context.Object;
            }
        }
    }

    public class ObjectWizardPageViewModel<TPageKey, T, TContent> : 
        ObjectWizardPageViewModel<TPageKey, T, TContent, ObjectWizardContext<T>, ObjectWizardContextChangedEventArgs>
        where T : INotifyPropertyChanged
        where TContent : WizardPageContent
    {
        public ObjectWizardPageViewModel(TPageKey key, TContent content) : base(key, content)
        {
        }
    }
}
