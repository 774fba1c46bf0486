using System;
using System.Diagnostics;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// Plan and usage dialog: Plan/Usage tabs and the upgrade checkout on the account dashboard.
    /// </summary>
    public sealed class PlanUsageDialogViewModel : StandardDialogContentViewModel
    {
        private readonly ISignInService _signInService;
        private bool _isUsageTabSelected;

        public PlanUsageDialogViewModel(ISignInService signInService, IDialogCommands commands)
            : base(commands, DialogButtons.Ok)
        {
            _signInService = signInService;
        }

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
            if (!_signInService.TryGetDashboardUrl(out var dashboardUrl) || string.IsNullOrWhiteSpace(dashboardUrl))
            {
                Trace.WriteLine("Unable to open account page. Please sign in and try again.");
                return;
            }

            var url = dashboardUrl + (dashboardUrl.Contains('#') ? "&" : "#") + "cc_plan=" + Uri.EscapeDataString(plan);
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
