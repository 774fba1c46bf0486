// Here only for has no type mapping of Thickeness type.
using System;
using System.Globalization;

namespace SolveLix.Data.Contracts
{
    /// <summary>
    /// A four-sided length value whose setters are private, so only the constructors assign the
    /// sides. It converts to and from a compact comma-separated text.
    /// </summary>
    [Serializable]
    public struct ThicknessData : IEquatable<ThicknessData>
    {        
        /// <summary>
        /// Chooses the shortest text. When all sides match it writes one number, or null when that
        /// number equals defaultValue. When top equals bottom and left equals right it writes
        /// "left,top"; otherwise it writes "left,top,right,bottom". For example, left 2, right 2,
        /// top 4 and bottom 4 gives "2,4".
        /// </summary>
        public static string ToSerializeString(ThicknessData data, double defaultValue = 0)
        {
            double top = data.Top;
            double left = data.Left;

            if (top == left && top == data.Right && top == data.Bottom)
            {
                // A null result means the default. FromSerializeString turns null back into a
                // uniform defaultValue, so the round trip holds when both sides pass the same
                // default.
                if (data.Top == defaultValue) return null;
                return ToInvariantString(top);
            }
            else if (top == data.Bottom && left == data.Right)
                return ToInvariantString(left) + ',' + ToInvariantString(top);
            else
                return ToInvariantString(left) + ',' + ToInvariantString(top) + ',' + ToInvariantString(data.Right) + ',' + ToInvariantString(data.Bottom);
        }

        /// <summary>
        /// Reads the forms ToSerializeString writes: one value for all sides, two as horizontal
        /// then vertical, and four as left, top, right, bottom. "2,4" gives left and right 2, top
        /// and bottom 4. Null or whitespace gives a uniform defaultValue. Three values, five or
        /// more, or a part that is not a number throws FormatException.
        /// </summary>
        public static ThicknessData FromSerializeString(string data, double defaultValue = 0)
        {
            if (data == null || string.IsNullOrWhiteSpace(data))
                return new ThicknessData(defaultValue);

            var values = data.Split(',');
            // Parses with the invariant culture so text written by ToInvariantString() reads back
            // the same on any locale.
            double ParseValue(int index)
            {
                if (double.TryParse(values[index], NumberStyles.Float, CultureInfo.InvariantCulture, out var num))
                    return num;

                throw new FormatException($"Unable to parse value at index {index}: '{values[index]}'");
            }

            switch (values.Length)
            {
                case 1:
                    return new ThicknessData(ParseValue(0));
                case 2:
                    var horiz = ParseValue(0);
                    var vert = ParseValue(1);
                    return new ThicknessData(horiz, vert, horiz, vert);
                case 4:
                    var left = ParseValue(0);
                    var top = ParseValue(1);
                    var right = ParseValue(2);
                    var bottom = ParseValue(3);
                    return new ThicknessData(left, top, right, bottom);
                default:
                    throw new FormatException("Input string is not in the correct format.");
            }
        }

        /// <summary>
        /// Chains to this() so the auto-properties are definitely assigned before the body assigns
        /// them.
        /// </summary>
        public ThicknessData(double uniformLength)
            : this()
            => Left = Top = Right = Bottom = uniformLength;

        public ThicknessData(double left, double top, double right, double bottom)
            : this()
            => (Left, Top, Right, Bottom) = (left, top, right, bottom);                

        public double Left { get; private set; }
        public double Bottom { get; private set; }
        public double Right { get; private set; }
        public double Top { get; private set; }

        /// <summary>
        /// Compares with double.Equals, under which NaN equals NaN, so equality and the hash stay
        /// consistent for NaN sides.
        /// </summary>
        public bool Equals(ThicknessData other)
        {
            return Left.Equals(other.Left)
                && Bottom.Equals(other.Bottom)
                && Right.Equals(other.Right)
                && Top.Equals(other.Top);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is ThicknessData data)
                return Equals(data);

            return false;
        }

        /// <summary>
        /// Mixes the four sides by multiplying by 397 and XOR-ing. unchecked lets the
        /// multiplication wrap instead of throwing when overflow checking is on.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Left.GetHashCode();
                hashCode = (hashCode * 397) ^ Bottom.GetHashCode();
                hashCode = (hashCode * 397) ^ Right.GetHashCode();
                hashCode = (hashCode * 397) ^ Top.GetHashCode();
                return hashCode;
            }
        }
        /// <summary>
        /// Passes -1 as the default so a uniform zero still prints "0"; only a uniform -1 prints as
        /// null.
        /// </summary>
        public override string ToString() => ToSerializeString(this, -1);

        /// <summary>
        /// The invariant culture writes '.' as the decimal separator, so the ',' between values
        /// never collides with a decimal comma.
        /// </summary>
        internal static string ToInvariantString(double val) => val.ToString(CultureInfo.InvariantCulture);
    }
}
