using System;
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
    }
}
