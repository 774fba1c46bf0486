namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// Result carried by a dialog command and returned by <see cref="IWindowsService.ShowDialog"/>.
    /// Ok is the same value as OK and Positive the same as Yes; so are Save and OK (the Save
    /// command), Apply and None (the Apply command) and Custom1 and Ignore (Open in browser).
    /// None is the value StandardDialogContentViewModel.Pressed keeps a dialog open for, so Apply,
    /// Save as, Reset and Stop act without closing it.
    /// </summary>
    public enum DialogResult
    {
        None = 0xFF,
        OK = 1,
        Ok = OK,
        Cancel = 2,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        Positive = Yes,
        No = 7,
        Close = 8,
        Apply = None,
        Save = OK,
        Discard = 11,
        Custom1 = Ignore,
        Custom21 = 13,
        Unknown = 14,

        /// <summary>
        /// The user declines the change, but the dialog stays open.
        /// </summary>
        NotOk = 15
    }
}
