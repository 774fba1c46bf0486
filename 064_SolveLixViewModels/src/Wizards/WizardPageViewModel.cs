/*
 * Bases for wizard pages. A page has a fixed key, receives its context through Initialize, and
 * answers visibility, enabled, validity and navigation queries through virtual members whose
 * defaults allow everything. The four-parameter form adds a content object set once at
 * construction.
 */
namespace SolveLix.ViewModels.Wizards
{
    public abstract class WizardPageViewModel<TPageKey, TContext, TContextChanges> : NotifyObject, IWizardPageViewModel
    {
        protected WizardPageViewModel(TPageKey key)
        {
            Key = key;
        }

        public TPageKey Key { get; }
        public TContext Context { get; private set; }

        public virtual void Initialize(TContext context, bool editable)
        {
            // Overrides should call this base method, since it is the only place Context is
            // assigned; before it, Context is the default value.
            Context = context;
        }

        public virtual bool GetIsEnabled(TContextChanges changes)
        {
            // Defaults: enabled, visible and valid for any changes; leaving is allowed in either
            // direction.
            return true;
        }

        public virtual bool GetIsVisible(TContextChanges changes)
        {
            return true;
        }

        public virtual bool Validate(TContextChanges changes)
        {
            return true;
        }

        public virtual bool CanLeave(WizardNavigation direction)
        {
            return true;
        }

        public virtual bool GoFurther(WizardNavigation direction)
        {
            // Default false; overrides returning true report that the page wants navigation to go
            // further.
            return false;
        }

        public virtual void Shown(WizardNavigation direction)
        {
        }

        /// <summary>
        /// Protected internal so WizardPageHandle.RefreshStatus can call it before querying the
        /// page; the base does nothing.
        /// </summary>
        protected internal virtual void ApplyContextChanges(TContextChanges changes)
        {
        }
    }

    public abstract class WizardPageViewModel<TPageKey, TContent, TContext, TContextChanges> : WizardPageViewModel<TPageKey, TContext, TContextChanges>
        where TContent : WizardPageContent
    {
        protected WizardPageViewModel(TPageKey key, TContent content) : base(key)
        {
            Content = content;
        }

        public TContent Content { get; private set; }
    }
}
