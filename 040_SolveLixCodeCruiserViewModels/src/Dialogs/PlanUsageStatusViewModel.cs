using System.Globalization;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// The plan, balance and entitlements that the account service reports for the signed-in
    /// user, read once when the plan and usage dialog opens.
    /// </summary>
    public sealed class PlanUsageStatusViewModel
    {
        public PlanUsageStatusViewModel(ISignInService signInService)
        {
            // False when not signed in or when the server gave no status: nothing else is shown.
            HasStatus = signInService.TryGetTariffStatus(out var status);
            if (!HasStatus)
                return;

            IsPaid = status.IsDev || !string.IsNullOrWhiteSpace(status.PlanName);
            TariffName = status.TariffName ?? string.Empty;
            PlanName = IsPaid ? status.PlanName : "No active plan";
            PlanPriceUsd = status.PlanPriceUsd;
            RenewsText = status.RenewsAtUtc?.ToString("MMM d, yyyy", CultureInfo.InvariantCulture) ?? "—";
            TokenBalanceText = status.IsUnlimitedTokens ? "Unlimited" : status.TokenBalance.ToString("N0", CultureInfo.InvariantCulture);
            UsageUsedPercent = status.UsageUsedPercent;
            HasAiSubscription = status.HasAiSubscription;
            CanExportRemote = status.CanExportRemote;
            CanExportLocal = status.CanExportLocal;
        }

        public bool HasStatus { get; }
        public bool IsPaid { get; }

        /// <summary>
        /// The plan code as the server names it (empty when unpaid), handed to the dashboard's
        /// checkout by the upgrade button; null when there is no status.
        /// </summary>
        public string TariffName { get; }
        public string PlanName { get; }
        public decimal PlanPriceUsd { get; }
        public string RenewsText { get; }
        public string TokenBalanceText { get; }
        public decimal UsageUsedPercent { get; }
        public bool HasAiSubscription { get; }
        public bool CanExportRemote { get; }
        public bool CanExportLocal { get; }
    }
}
