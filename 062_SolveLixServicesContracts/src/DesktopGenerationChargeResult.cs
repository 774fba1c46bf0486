/*
 * Carries the server's answer to a charge as settable properties with no logic. BuildTaskId is
 * nullable, so an answer can come without a task id.
 */
namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// The server's answer to a generation charge.
    /// </summary>
    public sealed class DesktopGenerationChargeResult
    {
        public int? BuildTaskId { get; set; }

        public int TotalEntityPropertyCount { get; set; }

        public int GenerationTokenCost { get; set; }

        public int ChargedAmount { get; set; }

        public int RemainingTokenDebt { get; set; }

        public int TokenBalance { get; set; }

        public bool IsUnlimitedTokens { get; set; }

        public bool IsCharged { get; set; }

        public string ChargeStatus { get; set; }

        public string Message { get; set; }
    }
}
