using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SolveLix.Common.Data
{
    /// <summary>
    /// Cell of an item in a grid layout.
    /// </summary>
    [Serializable]
    public sealed class GridAppearance
    {
        public int Column { get; set; }

        public int Row { get; set; }

        public int ColumnSpan { get; set; } = 1;

        public int RowSpan { get; set; } = 1;

        public GridAppearance Clone() => (GridAppearance)MemberwiseClone();
    }

    public static class GridAppearanceExtensions
    {
        /// <summary>
        /// Writes "column,row,columnSpan,rowSpan", e.g. "1,2,1,1".
        /// </summary>
        public static string ToSerializedString(this GridAppearance grid)
        {
            grid ??= new GridAppearance();
            return string.Join(",", new[] { grid.Column, grid.Row, grid.ColumnSpan, grid.RowSpan }.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Reads the text written by <see cref="ToSerializedString"/>, as a string or a JSON string
        /// element. Null gives the default cell; missing trailing parts keep their defaults.
        /// </summary>
        public static GridAppearance Deserialize(object value)
        {
            var text = value switch
            {
                JsonElement { ValueKind: JsonValueKind.String } element => element.GetString(),
                JsonElement => null,
                _ => value as string,
            };
            var grid = new GridAppearance();
            if (string.IsNullOrWhiteSpace(text)) return grid;

            var parts = text.Split(',').Select(p => int.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
            if (parts.Length > 0) grid.Column = parts[0];
            if (parts.Length > 1) grid.Row = parts[1];
            if (parts.Length > 2) grid.ColumnSpan = parts[2];
            if (parts.Length > 3) grid.RowSpan = parts[3];
            return grid;
        }
    }
}
