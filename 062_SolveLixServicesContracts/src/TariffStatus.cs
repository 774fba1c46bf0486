/*
 * Holds the user's tariff as settable properties with no logic. Money values are decimal,
 * RenewsAtUtc may be null, and remote and local export have separate flags.
 */
using System;

namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// The signed-in user's tariff, balance and entitlements.
    /// </summary>
    public sealed class TariffStatus
    {
        public int TokenBalance { get; set; }

        public bool IsUnlimitedTokens { get; set; }

        public decimal MonetaryBalance { get; set; }

        public string Currency { get; set; }

        public string TariffName { get; set; }

        public string PlanName { get; set; }

        public decimal PlanPriceUsd { get; set; }

        public decimal UsageUsedPercent { get; set; }

        public DateTime? RenewsAtUtc { get; set; }

        public bool HasAiSubscription { get; set; }

        public bool CanExportRemote { get; set; }

        public bool CanExportLocal { get; set; }

        public bool IsDev { get; set; }
    }
}
