/*
 * Generates designer code for a date/time editor: an input mask derived from the configured format
 * and, for time-only formats, lines that hide the spin and drop-down buttons. GetInputMask maps
 * the format enum to mask tokens, and OnlyTime decides whether the extra button lines are emitted.
 * Properties fall back to defaults when the parent has none of the right type.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using System;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
    using System.Text;

    internal sealed class DateTimeEditorLogics : CustomDataCodeConcrete<DateTimeEditor>
    {
        public DateTimeEditorLogics(DateTimeEditor control)
            : base(control)
        {
        }

        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            var blockName = this.Control.Parent.Variable;

            // The mask is resolved before anything is appended, so an unsupported format throws
            // and no partial string is returned.
            var format = GetInputMask(properties.Format);

            result.AppendLine($"            this.{blockName}.MaskInput = \"{format}\";");

            // Example: Time yields MaskInput "{time}" followed by both Never button-style lines,
            // while DateTime yields only the mask line.
            if (OnlyTime(properties.Format))
            {
                result.AppendLine(
                    $"            this.{blockName}.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;");
                result.AppendLine(
                    $"            this.{blockName}.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;");
            }

            return result.ToString();
        }

        /// <summary>
        /// True only for Time and FullTime; formats that include a date get no button lines.
        /// </summary>
        private bool OnlyTime(DateTimeEditorFormat format)
        {
            return format == DateTimeEditorFormat.Time || format == DateTimeEditorFormat.FullTime;
        }

        /// <summary>
        /// Combined formats join the date and time tokens with a space, e.g. DateFullTime gives
        /// "{date} {longtime}".
        /// </summary>
        private string GetInputMask(DateTimeEditorFormat format)
        {
            switch (format)
            {
                case DateTimeEditorFormat.Date:
                    return "{date}";
                case DateTimeEditorFormat.Time:
                    return "{time}";
                case DateTimeEditorFormat.FullTime:
                    return "{longtime}";
                case DateTimeEditorFormat.DateTime:
                    return "{date} {time}";
                case DateTimeEditorFormat.DateFullTime:
                    return "{date} {longtime}";
                default:
                    // Any enum value outside the five handled ones, such as an undefined cast
                    // integer, ends here.
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }
        }

        private DateTimeEditorProperties GetProperties()
        {
            return (this.Control.Parent.ControlProperties as DateTimeEditorProperties)
                ?? new DateTimeEditorProperties();
        }
    }
}
