/*
 * Carries the settings of a numeric spin editor and the format of its value; each limit sits in a
 * nullable field, so an unset value stays distinguishable from one explicitly set to its fallback.
 */
namespace SolveLix.ViewModels.EditorAttributes
{
    public enum ValueFormat
    {
        Numeric,
        Currency,
        Percent
    }

    /// <summary>
    /// Numeric spin editor. Min, Max, Step and NumberDigits apply only when set (see the Has flags).
    /// </summary>
    public sealed class GUINumericUpDownAttribute : GUICodeEditorAttribute
    {
        private double? _min;
        private double? _max;
        private double? _step;
        private int? _numberDigits;

        /// <summary>
        /// Unset reads as double.MinValue; only HasMin tells whether a minimum was given.
        /// </summary>
        public double Min { get => _min ?? double.MinValue; set => _min = value; }

        public bool HasMin => _min.HasValue;

        public double Max { get => _max ?? double.MaxValue; set => _max = value; }

        public bool HasMax => _max.HasValue;

        /// <summary>
        /// Unset reads as a step of 1; NumberDigits likewise falls back to 0.
        /// </summary>
        public double Step { get => _step ?? 1; set => _step = value; }

        public bool HasStep => _step.HasValue;

        public int NumberDigits { get => _numberDigits ?? 0; set => _numberDigits = value; }

        public bool HasNumberDigits => _numberDigits.HasValue;

        public ValueFormat ValueFormat { get; set; }

        public string CustomUnit { get; set; }
    }
}
