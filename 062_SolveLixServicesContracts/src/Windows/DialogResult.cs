namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// Result carried by a dialog command and returned by <see cref="IWindowsService.ShowDialog"/>.
    /// Ok is the same value as OK and Positive the same as Yes.
    /// </summary>
    public enum DialogResult
    {
        None = 0,
        OK = 1,
        Ok = OK,
        Cancel = 2,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        Positive = Yes,
        No = 7,
        Close = 8,
        Apply = 9,
        Save = 10,
        Discard = 11,
        Custom1 = 12,
        Custom21 = 13,
        Unknown = 14,

        /// <summary>
        /// The user declines the change, but the dialog stays open.
        /// </summary>
        NotOk = 15
    }
}
