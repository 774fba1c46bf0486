/*
 * Formats for a date-time editor: date, time, full time, or date combined with time or full time.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    public enum DateTimeEditorFormat
    {
        Date = 0,
        Time = 1,
        FullTime = 2,
        DateTime = 3,
        DateFullTime = 4
    }
}
