using System;

namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// Standard button sets of a dialog; Ok | Cancel is the same value as OkCancel.
    /// </summary>
    [Flags]
    public enum DialogButtons
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        OkCancel = Ok | Cancel,
        OkCancelApply = OkCancel | 4,
        YesNo = 8 | 16,
        YesNoCancel = YesNo | Cancel
    }
}
