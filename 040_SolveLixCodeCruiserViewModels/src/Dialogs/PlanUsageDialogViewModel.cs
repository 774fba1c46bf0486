using System;
using System.Diagnostics;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// Plan and usage dialog: Plan/Usage tabs with the account's plan and token balance, the
    /// account dashboard and the upgrade checkout on it.
    /// </summary>
    public sealed class PlanUsageDialogViewModel : StandardDialogContentViewModel
    {
        private readonly ISignInService _signInService;
        private bool _isUsageTabSelected;

        public PlanUsageDialogViewModel(ISignInService signInService, IDialogCommands commands)
            : base(commands, DialogButtons.Ok)
        {
            _signInService = signInService;
            Status = new PlanUsageStatusViewModel(signInService);
        }

        public PlanUsageStatusViewModel Status { get; }

        public bool IsPlanTabSelected => !_isUsageTabSelected;

        public bool IsUsageTabSelected => _isUsageTabSelected;

        public void ShowPlanTab() => SelectTab(false);

        public void ShowUsageTab() => SelectTab(true);

        /// <summary>
        /// Opens the signed-in dashboard in the browser with the plan to buy; nothing opens when
        /// there is no dashboard URL (not signed in).
        /// </summary>
        public void OpenUpgradeCheckout(string plan)
        {
            if (TryGetDashboardUrl(out var dashboardUrl))
                Open(dashboardUrl + (dashboardUrl.Contains('#') ? "&" : "#") + "cc_plan=" + Uri.EscapeDataString(plan));
        }

        /// <summary>
        /// Opens the signed-in dashboard in the browser; nothing opens when not signed in.
        /// </summary>
        public void OpenDashboard()
        {
            if (TryGetDashboardUrl(out var dashboardUrl))
                Open(dashboardUrl);
        }

        private bool TryGetDashboardUrl(out string dashboardUrl)
        {
            if (_signInService.TryGetDashboardUrl(out dashboardUrl) && !string.IsNullOrWhiteSpace(dashboardUrl))
                return true;

            Trace.WriteLine("Unable to open account page. Please sign in and try again.");
            return false;
        }

        private static void Open(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void SelectTab(bool usage)
        {
            _isUsageTabSelected = usage;
            OnPropertiesChanged(nameof(IsPlanTabSelected), nameof(IsUsageTabSelected));
        }
    }
}
