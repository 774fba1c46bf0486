using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.Common.Data
{
    /// <summary>
    /// How a grid column width or row height is measured. Absolute sizes are in pixels; Percent is
    /// a share of the remaining space. The other names are kept for older callers.
    /// </summary>
    public enum DimensionUnit
    {
        Percent = 0,
        Absolute = 1,

        Proportional = Percent,
        Star = Percent,
        Stretched = Percent,
        Fixed = Absolute,
        Pixel = Absolute,
        Static = Absolute,
    }

    /// <summary>
    /// Width of a grid column or height of a row; no value means sized to content (Auto).
    /// </summary>
    [Serializable]
    public sealed class Dimension
    {
        public double? Value { get; set; }

        public DimensionUnit Unit { get; set; }

        [JsonIgnore]
        public bool AutoSize => Value == null;

        public Dimension Clone() => new Dimension { Value = Value, Unit = Unit };

        /// <summary>
        /// Short text for project files: "Auto", "170" (pixels) or "2*" (share).
        /// </summary>
        public string ToJsonString() =>
            Value == null ? "Auto" : Value.Value.ToString(CultureInfo.InvariantCulture) + (Unit == DimensionUnit.Percent ? "*" : string.Empty);

        /// <summary>
        /// Reads the text of <see cref="ToJsonString"/>, as a string, a JSON string or a JSON
        /// number (pixels).
        /// </summary>
        public static Dimension ParseJson(object value)
        {
            if (value is JsonElement { ValueKind: JsonValueKind.Number } number)
                return new Dimension { Value = number.GetDouble(), Unit = DimensionUnit.Absolute };
            var text = (value is JsonElement element ? (element.ValueKind == JsonValueKind.String ? element.GetString() : null) : value?.ToString())?.Trim();
            if (string.IsNullOrEmpty(text) || text.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                return new Dimension();
            var star = text.EndsWith("*", StringComparison.Ordinal);
            var digits = star ? text.Substring(0, text.Length - 1) : text;
            return new Dimension
            {
                Value = digits.Length == 0 ? 1 : double.Parse(digits, NumberStyles.Float, CultureInfo.InvariantCulture),
                Unit = star ? DimensionUnit.Percent : DimensionUnit.Absolute,
            };
        }
    }
}
