/*
 * Static text utilities grouped by region. They join values with a delimiter, format bytes and
 * Int32 values as hex or binary, zero-pad numbers, and print byte counts with K/M/G suffixes. They
 * also render readable TimeSpan text, normalize line endings, check IPv4-style text, double
 * quotes, and split account names written as domain\login or login@domain. The only cached data is
 * the byte-to-hex ObjectCache in HexProcessor, built from GenerateStringForByte. The params
 * overloads pass through the IEnumerable forms, and the null-excluding variant filters before
 * handing off to the StringBuilder-based join.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace SolveLix.Data.Contracts.Utils
{
    public static class StringHelper
    {
        // Whitespace characters paced in additional line:
        // ' '   - ASCII space
        // '\r'  - Carriage return (in HEX - 0D)
        // '\n'  - Newlines (in HEX - 0A)
        // '\t'  - Tab (in HEX - 09)
        public static readonly char[] WhiteSpaces = " \r\n\t".ToCharArray();

        #region Value combinator
        public static string CombineWithDelimiterExcludeNull(string delimiter, params object[] objects)
        {
            // The cast to IEnumerable selects the filtering overload. Without it, the array would
            // bind back to this same params overload and call itself.
            return CombineWithDelimiterExcludeNull(delimiter, (IEnumerable)objects);
        }

        public static string CombineWithDelimiterExcludeNull(string delimiter, params string[] strings)
        {
            return CombineWithDelimiterExcludeNull(delimiter, (IEnumerable)strings);
        }

        /// <summary>
        /// Copies the non-null items into a list and joins that list, so nulls leave no delimiter
        /// behind: (",", "a", null, "b") gives "a,b".
        /// </summary>
        public static string CombineWithDelimiterExcludeNull(string delimiter, IEnumerable objects)
        {
            List<object> filtered = new List<object>();
            foreach (object o in objects)
            {
                if (o != null)
                    filtered.Add(o);
            }
            return CombineWithDelimiter(delimiter, filtered);
        }

        public static string CombineWithDelimiter(string delimiter, params object[] objects)
        {
            return CombineWithDelimiter(delimiter, (IEnumerable)objects);
        }

        public static string CombineWithDelimiter(string delimiter, params string[] strings)
        {
            return CombineWithDelimiter(delimiter, (IEnumerable)strings);
        }

        /// <summary>
        /// Builds into a fresh StringBuilder. Unlike the ExcludeNull variant, a null item still
        /// gets its delimiter, so (",", "a", null, "b") gives "a,,b".
        /// </summary>
        public static string CombineWithDelimiter(string delimiter, IEnumerable objects)
        {
            StringBuilder sbuilder = new StringBuilder();
            CombineWithDelimiter(sbuilder, delimiter, objects);
            return sbuilder.ToString();
        }

        /// <summary>
        /// Writes the delimiter ahead of each item rather than between items, then deletes the
        /// first delimiter afterwards. For ";" and items 1, 2, 3 the builder first gains ";1;2;3"
        /// and ends with "1;2;3". A null sequence throws ArgumentNullException.
        /// </summary>
        public static void CombineWithDelimiter(StringBuilder sbuilder, string delimiter, IEnumerable objects)
        {
            if (objects == null)
                throw new System.ArgumentNullException("objects");
            int lenBefore = sbuilder.Length;
            foreach (object o in objects)
            {
                sbuilder.Append(delimiter);
                if (o != null)
                    sbuilder.Append(o);
            }
            // Only removes when something was appended, so an empty sequence leaves the builder
            // unchanged. The removal starts where the call began appending, so text the builder
            // already held stays and the new leading delimiter goes.
            if (sbuilder.Length > lenBefore)
                sbuilder.Remove(lenBefore, delimiter.Length);
        }

        /// <summary>
        /// Hex, binary and big-endian Int32 byte conversions, plus two helpers that join strings
        /// with newlines. Each byte is written as two uppercase hex characters.
        /// </summary>
        public static class HexProcessor
        {
            /// <summary>
            /// String prefix for all hex numbers of c++ code.
            /// </summary>
            public static readonly string HexCharPrefix = "0x";

            /// <summary>
            /// Supplies the per-byte hex text that ToHex appends; the values come from
            /// GenerateStringForByte.
            /// </summary>
            private static readonly ObjectCache<byte, string> ms_hexFigureChars = new ObjectCache<byte, string>(GenerateStringForByte);

            /// <summary>
            /// Whole-array form. An empty array gives endIndex -1, so the ranged overload appends
            /// no bytes and returns only the prefix or an empty string.
            /// </summary>
            public static string ToHex(byte[] abyte, bool useHexPrefix)
            {
                return ToHex(abyte, useHexPrefix, 0, abyte.Length - 1);
            }

            /// <summary>
            /// Clamps the range to the array bounds, and both ends are included. {0x0A, 0xFF} with
            /// the prefix gives "0x0AFF".
            /// </summary>
            public static string ToHex(byte[] abyte, bool useHexPrefix, int beginIndex, int endIndex)
            {
                if (beginIndex < 0)
                    beginIndex = 0;
                if (endIndex > abyte.Length - 1)
                    endIndex = abyte.Length - 1;

                // Reserves two hex characters per byte (Marshal.SizeOf of byte is 1) plus the
                // prefix length when the prefix is requested, so the capacity matches the final
                // text exactly.
                int lenghtCapacity = 2 * Marshal.SizeOf(typeof(byte)) * (endIndex - beginIndex + 1);
                if (useHexPrefix)
                    lenghtCapacity += HexCharPrefix.Length;
                StringBuilder sb = new StringBuilder(lenghtCapacity);

                if (useHexPrefix)
                    sb.Append(HexCharPrefix);

                // Both bounds are inclusive, matching the endIndex of abyte.Length - 1 that the
                // whole-array overload passes.
                for (int i = beginIndex; i <= endIndex; i++)
                    sb.Append(ms_hexFigureChars.GetValue(abyte[i]));

                return sb.ToString();
            }

            /// <summary>
            /// Writes the most significant bit first: the mask starts at 1 while the array fills
            /// from its last slot, so 5 becomes "00000101".
            /// </summary>
            public static string ToBin(byte value)
            {
                char[] result = new char[8];
                // количество сдвигов
                int shift = 1;

                for (int i = result.Length - 1; i >= 0; i--)
                {
                    result[i] = ((value & shift) == 0) ? '0' : '1';
                    shift = shift << 1;
                }

                return new string(result);
            }

            /// <summary>
            /// Formats the four big-endian bytes of the value. 10 with the prefix gives
            /// "0x0000000A", and -1 gives "FFFFFFFF".
            /// </summary>
            public static string ToHex(int value, bool useHexPrefix)
            {
                return ToHex(Int32ToByteArray(value), useHexPrefix);
            }

            /// <summary>
            /// Writes Int32Size bytes big-endian into abyte starting at nPos. The left shift by i*8
            /// moves byte i to the top, and the right shift by 24 brings it down. The cast keeps
            /// only the low 8 bits, which drops the sign bits from the arithmetic shift. 0x12345678
            /// gives 12, 34, 56, 78, and the array needs four free slots from nPos.
            /// </summary>
            public static void Int32ToByteArray(int nVal, ref byte[] abyte, int nPos)
            {
                for (int i = 0; i < TypeHelper.TypeSizeof.Int32Size; i++)
                {
                    //							  Сдвиг					  Взять последний байт
                    abyte[nPos + i] = (byte)((nVal << i * 8) >> (TypeHelper.TypeSizeof.Int32Size - 1) * 8);
                }
            }

            /// <summary>
            /// Allocating form of the same big-endian split: 0x01020304 gives {1, 2, 3, 4}.
            /// </summary>
            public static byte[] Int32ToByteArray(int value)
            {
                byte[] abyte = new byte[TypeHelper.TypeSizeof.Int32Size];

                for (int i = 0; i < TypeHelper.TypeSizeof.Int32Size; i++)
                {
                    //							  Сдвиг					  Взять последний байт
                    abyte[i] = (byte)((value << i * 8) >> (TypeHelper.TypeSizeof.Int32Size - 1) * 8);
                }
                return abyte;
            }

            /// <summary>
            /// Inverse of Int32ToByteArray. It reads four bytes from nPos, treats the first as the
            /// most significant, and ORs each into place, so {1, 2, 3, 4} at 0 gives 0x01020304.
            /// </summary>
            public static int ByteArrayToInt32(ref byte[] abyte, int nPos)
            {
                int nVal = 0;
                for (int i = TypeHelper.TypeSizeof.Int32Size - 1; i >= 0; i--)
                {
                    nVal |= (abyte[nPos + TypeHelper.TypeSizeof.Int32Size - i - 1] << i * 8);
                }
                return nVal;
            }

            /// <summary>
            /// Joins with Environment.NewLine, deciding on a separator from the text built so far.
            /// Leading empty strings add nothing: "", "a" gives "a". A later empty string still
            /// adds a line: "a", "", "b" gives "a", a blank line, then "b".
            /// </summary>
            public static string StringCollectionToString(System.Collections.Specialized.StringCollection strings)
            {
                string text = string.Empty;
                foreach (string s in strings)
                {
                    if (text != string.Empty)
                        text += System.Environment.NewLine;
                    text += s;
                }
                return text;
            }

            /// <summary>
            /// Same joining rule as StringCollectionToString, applied to an array.
            /// </summary>
            public static string StringArrayToString(string[] strings)
            {
                string text = string.Empty;
                foreach (string s in strings)
                {
                    if (text != string.Empty)
                        text += System.Environment.NewLine;
                    text += s;
                }
                return text;
            }

            /// <summary>
            /// Parses two hex digits per byte after an optional prefix; Convert.ToByte with base 16
            /// accepts either letter case, so "0x0aFF" gives {0x0A, 0xFF}. Null or empty input
            /// gives an empty array.
            /// </summary>
            public static byte[] HexStringToByteArray(string hexString)
            {
                if (string.IsNullOrEmpty(hexString))
                    return new byte[0];

                // Only the exact lowercase "0x" form of the prefix is stripped.
                string workString = hexString.StartsWith(HexCharPrefix) ? hexString.Remove(0, 2) : hexString;

                var length = workString.Length;            
                byte[] data = new byte[length / 2];
                for (int i = 0, j = 0; i < length; i += 2, j++)
                    data[j] = System.Convert.ToByte(workString.Substring(i, 2), 16);

                return data;
            }

            private static string GenerateStringForByte(byte value)
            {
                return value.ToString("X2");
            }
        }

        /// <summary>
        /// Lowercases only the first character with the invariant culture and keeps the rest:
        /// "FooBar" becomes "fooBar" and "URL" becomes "uRL". Null and empty come back unchanged.
        /// </summary>
        public static string ToLowerCamelCase(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            string first = value.Substring(0, 1);
            if (value.Length == 1)
                return first.ToLowerInvariant();

            return first.ToLowerInvariant() + value.Substring(1);
        }
        #endregion

        #region Number to string
        public static string IntToEnum(int nValue, int nLength)
        {
            return IntToEnum(nValue, nLength, '0');
        }

        /// <summary>
        /// Left-pads with chAdd, adding one character for each power of ten from 10 up to
        /// 10^(nLength-1) that exceeds the value. 5 with length 3 gives "005" and 42 gives "042".
        /// 1234 with length 3 stays "1234", because padding never shortens the text. Negative
        /// values give an empty string.
        /// </summary>
        public static string IntToEnum(int nValue, int nLength, char chAdd)
        {
            if (nValue < 0)
                return string.Empty;

            string text = nValue.ToString();
            for (int i = 1; i < nLength; ++i)
            {
                if (nValue < System.Math.Pow(10, i))
                    text = chAdd + text;
            }
            return text;
        }

        /// <summary>
        /// Formats byte counts with K, M and G suffixes at powers of 1024. In whole mode a unit is
        /// applied only while the value divides evenly, so 2048 gives "2K" but 1536 stays "1536".
        /// Otherwise the division is fractional and printed with the "f" format of the current
        /// culture, so 1536 gives "1.50K" under the invariant culture.
        /// </summary>
        static public class MemorySize
        {
            /// <summary>
            /// Uses whole-unit mode by default.
            /// </summary>
            static public string IntToKbOrMb(int val)
            {
                return IntToKbOrMb(val, true);
            }

            static public string IntToKbOrMb(int value, bool isWhole)
            {
                string size = value.ToString();

                if (isWhole)
                {
                    if (value >= 1024 && value % 1024 == 0)
                    {
                        value /= 1024;
                        size = value.ToString() + 'K';
                        if (value >= 1024 && value % 1024 == 0)
                        {
                            value /= 1024;
                            size = value.ToString() + 'M';
                        }
                    }
                }
                else
                {
                    // Fractional mode keeps dividing while the quotient is at least 1024, so
                    // 1048576 gives "1.00M" under the invariant culture and 1000 stays "1000".
                    double y = value;
                    if (y >= 1024)
                    {
                        y /= 1024;
                        size = y.ToString("f") + 'K';
                        if (y >= 1024)
                        {
                            y /= 1024;
                            size = y.ToString("f") + 'M';
                        }
                    }
                }
                return size;
            }

            /// <summary>
            /// Same steps as IntToKbOrMb with a third level: 1073741824 in whole mode gives "1G".
            /// </summary>
            static public string IntToKbOrMbOrGb(int value, bool isWhole)
            {
                string size = value.ToString();

                if (isWhole)
                {
                    if (value >= 1024 && value % 1024 == 0)
                    {
                        value /= 1024;
                        size = value.ToString() + 'K';
                        if (value >= 1024 && value % 1024 == 0)
                        {
                            value /= 1024;
                            size = value.ToString() + 'M';
                            if (value >= 1024 && value % 1024 == 0)
                            {
                                value /= 1024;
                                size = value.ToString() + 'G';
                            }
                        }
                    }
                }
                else
                {
                    double y = value;
                    if (y >= 1024)
                    {
                        y /= 1024;
                        size = y.ToString("f") + 'K';
                        if (y >= 1024)
                        {
                            y /= 1024;
                            size = y.ToString("f") + 'M';
                            if (y >= 1024)
                            {
                                y /= 1024;
                                size = y.ToString("f") + 'G';
                            }
                        }
                    }
                }
                return size;
            }

            /// <summary>
            /// Long version of IntToKbOrMb that stops at M: 5368709120 in whole mode gives "5120M".
            /// </summary>
            static public string LongToKbOrMb(long value, bool isWhole)
            {
                string size = value.ToString();

                if (isWhole)
                {
                    if (value >= 1024 && value % 1024 == 0)
                    {
                        value /= 1024;
                        size = value.ToString() + 'K';
                        if (value >= 1024 && value % 1024 == 0)
                        {
                            value /= 1024;
                            size = value.ToString() + 'M';
                        }
                    }
                }
                else
                {
                    double y = value;
                    if (y >= 1024)
                    {
                        y /= 1024;
                        size = y.ToString("f") + 'K';
                        if (y >= 1024)
                        {
                            y /= 1024;
                            size = y.ToString("f") + 'M';
                        }
                    }
                }
                return size;
            }

            /// <summary>
            /// Overload of the three-level formatter for long values: 5368709120 in whole mode
            /// gives "5G".
            /// </summary>
            static public string IntToKbOrMbOrGb(long value, bool isWhole)
            {
                string size = value.ToString();

                if (isWhole)
                {
                    if (value >= 1024 && value % 1024 == 0)
                    {
                        value /= 1024;
                        size = value.ToString() + 'K';
                        if (value >= 1024 && value % 1024 == 0)
                        {
                            value /= 1024;
                            size = value.ToString() + 'M';
                            if (value >= 1024 && value % 1024 == 0)
                            {
                                value /= 1024;
                                size = value.ToString() + 'G';
                            }
                        }
                    }
                }
                else
                {
                    double y = value;
                    if (y >= 1024)
                    {
                        y /= 1024;
                        size = y.ToString("f") + 'K';
                        if (y >= 1024)
                        {
                            y /= 1024;
                            size = y.ToString("f") + 'M';
                            if (y >= 1024)
                            {
                                y /= 1024;
                                size = y.ToString("f") + 'G';
                            }
                        }
                    }
                }
                return size;
            }
        }
        
        /// <summary>
        /// Picks a scale by size. Above one minute it prints h:mm:ss with an optional day count: 90
        /// s gives "0:01:30" and 26 h gives "1 day(s) 2:00:00". Above one second it prints total
        /// seconds with up to five decimals, so 5.25 s gives "5.25 seconds". Otherwise it prints
        /// milliseconds, so 250 ms gives "250.0 ms". Exactly 60 s is not above one minute and gives
        /// "60.0 seconds".
        /// </summary>
        public static string TimeSpanToString(System.TimeSpan span)
        {
            StringBuilder sb = new StringBuilder();
            if (span.TotalMinutes > 1.0)
            {
                if (span.Days != 0)
                    sb.AppendFormat("{0} day(s) ", span.Days);
                sb.AppendFormat("{0}:{1:d2}:{2:d2}", span.Hours, span.Minutes, span.Seconds);
            }
            else if (span.TotalSeconds > 1.0)
            {
                sb.AppendFormat("{0} seconds", span.TotalSeconds.ToString("#0.0####", CultureInfo.InvariantCulture));
            }
            else
            {
                sb.AppendFormat("{0} ms", span.TotalMilliseconds.ToString("##0.0#",CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }
        #endregion

        #region String modification
        /// <summary>
        /// Strips every '\r', so "\r\n" becomes "\n" and a lone "\r" disappears instead of becoming
        /// a newline.
        /// </summary>
        public static string NormalizeEndLinesToCfFormat(string value)
        {
            // "Normalizing is transformation to \n line endings
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder boilder = new StringBuilder(value);
            boilder.Replace("\r", string.Empty);
            return boilder.ToString();
        }

        /// <summary>
        /// Converts any mix of line endings to "\r\n": "a\r\nb\nc" becomes "a\r\nb\r\nc".
        /// </summary>
        public static string NormalizeEndLinesToCrcfFormat(string value)
        {
            // "Normalizing is transformation to \r\n line endings
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder boilder = new StringBuilder(value);
            // This removal must run before the '\n' expansion; otherwise an existing "\r\n" would
            // become "\r\r\n".
            boilder.Replace("\r", string.Empty);
            boilder.Replace("\n", "\r\n");
            return boilder.ToString();
        }

        /// <summary>
        /// Accepts text of exactly four dot-separated parts, each made only of ASCII digits and at
        /// most 255. Three parts, an empty part or a part of 256 give false, while leading zeros
        /// pass.
        /// </summary>
        public static bool IsIpAddress(string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;
            string[] values = s.Split('.');
            if (values.Length != 4)
                return false;
            foreach (string v in values)
            {
                if (v.Length == 0)
                    return false;
                foreach (char i in v)
                {
                    // Checking digits first keeps int.TryParse from seeing signs or letters. A
                    // run of digits beyond the Int32 range fails the parse and gives false.
                    if ((i < '0') || (i > '9'))
                        return false;
                }
                if (!int.TryParse(v, out int n))
                    return false;
                if ((n > 255) || (n < 0))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike IsIpAddress there is no digit check. A part that is empty or not a number gives
        /// false.
        /// </summary>
        public static bool IsValidIpAddress(string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;
            string[] values = s.Split('.');
            if (values.Length != 4)
                return false;
            foreach (string v in values)
            {
                // int.TryParse here uses the default integer style, which allows surrounding
                // whitespace and a leading sign, so parts such as " 1" or "+1" pass.
                if (!int.TryParse(v, out int n))
                    return false;
                if ((n > 255) || (n < 0))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Doubles every double quote, which is the escaping C# verbatim strings use: say "hi"
        /// becomes say ""hi"". Null gives an empty string.
        /// </summary>
        public static string ToVerbatium(this string value)
        {
            if (value == null) return string.Empty;

            return value.Replace("\"", "\"\"");
        }
        #endregion

        #region Name/Value separation
        /// <summary>
        /// Splits account names written as domain\login or login@domain.
        /// </summary>
        public static class Parser
        {
            public static string GetLogin(string value)
            {
                int slashIndex = value.IndexOf(@"\", System.StringComparison.Ordinal);
                if (slashIndex != -1 && value.Length > slashIndex + 2)
                    return value.Substring(slashIndex + 1);

                int atIndex = value.IndexOf(@"@", System.StringComparison.Ordinal);
                if (atIndex != -1 && atIndex > 0)
                    return value.Substring(0, atIndex);

                return value;
            }

            public static string GetDomain(string value)
            {
                int slashIndex = value.IndexOf(@"\", System.StringComparison.Ordinal);
                if (slashIndex != -1 && slashIndex > 0)
                    return value.Substring(0, slashIndex);

                int atIndex = value.IndexOf(@"@", System.StringComparison.Ordinal);
                if (atIndex != -1 && value.Length > atIndex + 2)
                    return value.Substring(atIndex + 1);

                return string.Empty;
            }
        }
        #endregion
    }
}
