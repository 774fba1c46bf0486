/*
 * Enumerations for report save formats, save-to-file actions, view actions and engines, plus
 * bit-flag sets for viewer configuration and for report item types, data kinds and adapters.
 */
using System;

namespace BusinessFramework.Client.Contracts.Reporting
{
    public enum ReportSaveFormat
    {
        Auto,
        Pdf,
    }

    public enum ReportSaveToFileAction
    {
        None,
        Save,
        SaveAndOpen,
    }

    public enum ReportViewActions
    {
        None,
        Preview,
        Save,
        SaveOpen,
        SaveDataSnapshot,
        SaveWithChooseDestination,
        SaveOpenWithChooseDestination,
        SaveDataSnapshotWithChooseDestination,
        PrintWithChoosePrinterProperties,
    }

    /// <summary>
    /// Flags combine with bitwise OR. For example, Single | Excel gives 1 + 64 = 65. No member uses
    /// bit 1 &lt;&lt; 5.
    /// </summary>
    [Flags]
    public enum ReportViewerConfiguration
    {
        None = 0,
        Single = 1 << 0,
        Aggregate = 1 << 1,
        Unbound = 1 << 2,
        SimpleReports = 1 << 3,
        ObjectReports = 1 << 4,
        Excel = 1 << 6,
        ExcludeBook = 1 << 7,
        Word = 1 << 8,
    }

    [Flags]
    public enum ReportItemTypes
    {
        None = 0,
        SimpleReport = 1 << 0,
        ObjectReport = 1 << 1
    }

    [Flags]
    public enum ReportItemDataTypes
    {
        None = 0,
        Single = 1 << 0,
        Aggregate = 1 << 1,
        Unbound = 1 << 2,
    }

    [Flags]
    public enum ReportItemAdapters
    {
        None = 0,
        Excel = 1 << 0,
        Word = 1 << 1,
    }

    /// <summary>
    /// The numeric values are 0, 2 and 5, not consecutive, so casts between integers and this enum
    /// must use these exact numbers.
    /// </summary>
    public enum ReportEngines
    {
        Default,
        Automation = 2,
        Aspose = 5,
    }
}
