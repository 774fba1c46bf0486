/*
 * Drives a multi-page wizard over a shared context object. The pages are wrapped in indexed
 * handles; Initialize binds the context and shows the first reachable page, and Navigate moves
 * back and forth or closes. Leaving a page depends on its validity and on its own CanLeave, and
 * moving skips pages that are hidden, disabled, without a view model or that ask to be passed
 * over. Every context change refreshes the page statuses and then the Back, Next, OK and Cancel
 * buttons, whose visibility, kind and enabled state follow the current page and the configuration
 * flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SolveLix.ViewModels.Wizards
{
    public class WizardViewModel<TPageKey, TPage, TContext, TContextChanges> : WizardViewModel 
        where TPage : WizardPageViewModel<TPageKey, TContext, TContextChanges>
        where TContext : class, IWizardContext<TContextChanges>
        where TContextChanges:WizardContextChangedEventArgs
    {
        public WizardViewModel(IReadOnlyCollection<TPage> pages, WizardConfiguration configuration = WizardConfiguration.None)
            :base(configuration)
        {
            // Each handle keeps its position in the given order, which Move stores in
            // CurrentPageIndex.
            _pages = pages.Select((p, i) => new WizardPageHandle<TPageKey, TPage, TContext, TContextChanges>(i, p)).ToArray();
        }

        private readonly WizardPageHandle<TPageKey, TPage, TContext, TContextChanges>[] _pages;

        public TContext Context { get; private set; }

        public IEnumerable<WizardPageHandle<TPageKey, TPage, TContext, TContextChanges>> Pages => _pages;

        /// <summary>
        /// Null for any index out of range, including the -1 used before the first page is shown.
        /// </summary>
        public WizardPageHandle<TPageKey, TPage, TContext, TContextChanges> CurrentPage => CurrentPageIndex >= 0 && CurrentPageIndex < _pages.Length ? _pages[CurrentPageIndex] : null;

        internal override IWizardPageHandle GetCurrentPage() => CurrentPage;

        /// <summary>
        /// May be called again with a new context: the old context's handler is removed, the pages
        /// are re-initialised, and navigation restarts from the first page. The handler is run once
        /// by hand with default arguments, so page statuses and buttons reflect the new context
        /// before the first page is chosen.
        /// </summary>
        public void Initialize(TContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            if (Context != null)
                Context.Changed -= context_Changed;

            Context = context;

            foreach (var page in _pages)
                page.Initialize(Context, ReadOnly);

            context_Changed(Context, default);

            if (Context != null)
                Context.Changed += context_Changed;

            //Set initial page;
            CurrentPageIndex = -1;
            // With index -1 there is no current page, so leaving is allowed and GetPage scans from
            // index 0 for the first page that can be shown. If there is none, CurrentPage stays
            // null and only a Close button remains.
            Navigate(WizardNavigation.Next);

            RefreshButtons();

            OnPropertyChanged(nameof(Context));
        }

        public override bool Navigate(WizardNavigation navigation)
        {
            // The current page must allow leaving in the requested direction before anything
            // happens; None then always returns false.
            if (!CanLeave(navigation))
                return false;

            switch (navigation)
            {
                case WizardNavigation.None:
                    return false;

                case WizardNavigation.Next:
                case WizardNavigation.Back:
                    return Move(navigation);

                case WizardNavigation.OK:
                case WizardNavigation.Cancel:
                    return Close(navigation);
                default:
                    throw new ArgumentOutOfRangeException(nameof(navigation), navigation, null);
            }
        }

        private bool CanLeave(WizardButtonHandle button) => CanLeave(button.Button.ToNavigation());

        protected bool CanLeave(WizardNavigation navigation)
        {
            // None is treated like Cancel. Next and Back pass whether an invalid page may be left
            // in that direction.
            switch (navigation)
            {
                case WizardNavigation.Next:
                    return CanLeavePage(navigation, LeaveNotValidPageNextOnly);
                case WizardNavigation.Back:
                    return CanLeavePage(navigation, LeaveNotValidPageBackOnly);
                case WizardNavigation.OK:
                    return CanLeaveOK();
                case WizardNavigation.None:
                case WizardNavigation.Cancel:
                    return CanLeaveCancel();
                default:
                    throw new ArgumentOutOfRangeException(nameof(navigation), navigation, null);
            }
        }

        protected virtual bool CanLeaveOK()
        {
            // Unless CompleteNotValid is set, every visible page has to be valid before
            // OK; hidden invalid pages are ignored.
            if (!CompleteNotValid)
                return !_pages.Any(p => p.Visible && !p.Valid);
            
            return true;
        }

        protected virtual bool CanLeavePage(WizardNavigation navigation, bool leaveNotValidPage)
        {
            // With no current page, leaving is allowed. Otherwise an invalid page blocks unless
            // leaveNotValidPage is true, and the page view model has the final say.
            var page = CurrentPage;
            return page == null || (!(!leaveNotValidPage && !page.Valid) && page.ViewModel.CanLeave(navigation));
        }

        protected virtual bool CanLeaveCancel()
        {
            return true;
        }

        private bool Move(WizardNavigation navigation)
        {
            var page = GetPage(navigation);

            if (page == null)
                return false;

            if (CurrentPage != null && !CanLeave(navigation))
                return false;

            // The target page is told how it was reached before it becomes current.
            page.ViewModel.Shown(navigation);

            CurrentPageIndex = page.Index;

            RefreshButtons();

            return true;
        }

        private WizardPageHandle<TPageKey, TPage, TContext, TContextChanges> GetPage(WizardNavigation navigation)
        {
            switch (navigation)
            {
                case WizardNavigation.Next:
                    {
                        // Next scans forward from the following index and Back scans backwards;
                        // each returns the first page that CanMoveToPage accepts, or null.
                        for (var i = CurrentPageIndex + 1; i < _pages.Length; i++)
                        {
                            var p = _pages[i];
                            if (CanMoveToPage(p, navigation))
                                return p;
                        }

                        break;
                    }
                case WizardNavigation.Back:
                    {
                        for (var i = CurrentPageIndex - 1; i >= 0; i--)
                        {
                            var p = _pages[i];
                            if (CanMoveToPage(p, navigation))
                                return p;
                        }
                        break;
                    }
            }

            return null;
        }

        /// <summary>
        /// A page whose GoFurther returns true for this direction is passed over, so navigation
        /// continues to the page beyond it.
        /// </summary>
        private static bool CanMoveToPage(WizardPageHandle<TPageKey, TPage, TContext, TContextChanges> page, WizardNavigation navigation) =>
            page.Visible && page.Enabled && page.ViewModel != null && !page.ViewModel.GoFurther(navigation);

        protected virtual bool Close(WizardNavigation complete)
        {
            return true;
        }



        private void context_Changed(object sender, TContextChanges e)
        {
            foreach (var page in Pages)
                page.RefreshStatus(e);

            Refresh();
        }

        protected override void Refresh()
        {
            RefreshPages();
            RefreshButtons();
        }

        private void RefreshPages()
        {
        }

        private void RefreshButtons()
        {
            // Cancel is enabled by the same check as leaving through Cancel. With no current page,
            // only a Close button is left.
            CancelButton.Enabled = CanLeave(CancelButton);

            if (CurrentPage == null)
            {
                BackButton.Visible = false;
                NextButton.Visible = false;
                OkButton.Visible = false;
                CancelButton.Button = WizardButton.Close;
                return;
            }

            CancelButton.Button = ReadOnly ? WizardButton.Close : WizardButton.Cancel;

            RefreshButtonsVisibilityAndMeaning();

            if (OkButton.Visible)
                OkButton.Enabled = CanLeave(OkButton);
            // Back and Next keep the enabled state set from page existence and add the leave
            // check, so they are enabled only when a target exists and the current page may be
            // left.
            if (BackButton.Visible)
                BackButton.Enabled &= CanLeave(BackButton);
            if (NextButton.Visible)
                NextButton.Enabled &= CanLeave(NextButton);
        }

        private void RefreshButtonsVisibilityAndMeaning()
        {
            // With exactly one visible page, the navigation buttons are hidden and the OK button
            // becomes a plain OK, shown unless the wizard is read-only.
            if (_pages.Where(p => p.Visible).ToList().Count == 1)
            {
                BackButton.Visible = false;
                NextButton.Visible = false;
                OkButton.Button = WizardButton.OK;
                OkButton.Visible = !ReadOnly;
                return;
            }

            var nextPage = GetPage(WizardNavigation.Next);
            var backPage = GetPage(WizardNavigation.Back);

            OkButton.Button = WizardButton.Finish;
            // In step-by-step mode there is no separate OK button; instead, on the last reachable
            // page the Next button shows Finish.
            OkButton.Visible = !ReadOnly && !StepByStep;

            BackButton.Visible = true;
            BackButton.Enabled = backPage != null;

            NextButton.Visible = true;
            if (StepByStep)
            {
                NextButton.Enabled = true;
                NextButton.Button = nextPage != null ? WizardButton.Next : WizardButton.Finish;
            }
            else
            {
                NextButton.Enabled = nextPage != null;
                NextButton.Button = WizardButton.Next;
            }

        }
    }

    public static class WizardViewModelExtensions
    {
        /// <summary>
        /// Finish and OK both map to OK, and Close and Cancel both map to Cancel; CanLeave uses
        /// this mapping to check a button.
        /// </summary>
        public static WizardNavigation ToNavigation(this WizardButton button)
        {
            switch (button)
            {
                case WizardButton.None:
                    return WizardNavigation.None;
                case WizardButton.Next:
                    return WizardNavigation.Next;
                case WizardButton.Back:
                    return WizardNavigation.Back;
                case WizardButton.OK:
                case WizardButton.Finish:
                    return WizardNavigation.OK;
                case WizardButton.Cancel:
                case WizardButton.Close:   
                    return WizardNavigation.Cancel;
                default:
                    throw new ArgumentOutOfRangeException(nameof(button), button, null);
            }
        }
    }
}
