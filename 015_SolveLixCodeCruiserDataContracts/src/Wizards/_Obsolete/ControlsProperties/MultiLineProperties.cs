/*
 * Holds the visible line count of a multi-line control, written to JSON as "lines". No range is
 * enforced, so zero or negative counts pass through, and Clone copies the count.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public sealed class MultiLineProperties : ControlProperties
    {
        private int FLineCount;

        [JsonPropertyName("lines")]
        public int LineCount
        {
            get => FLineCount;
            set => FLineCount = value;
        }

        public override ControlProperties Clone()
        {
            return new MultiLineProperties {
                LineCount = LineCount
            };
        }
    }
}
