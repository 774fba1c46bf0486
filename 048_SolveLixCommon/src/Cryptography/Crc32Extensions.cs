using System.Text;

namespace SolveLix.Common.Cryptography
{
    public static class Crc32Extensions
    {
        private static readonly uint[] Table = CreateTable();

        /// <summary>
        /// CRC-32 (IEEE) of the UTF-8 bytes of the text as eight upper-case hex digits, e.g.
        /// "123456789" gives "CBF43926". Null gives null.
        /// </summary>
        public static string ToCrc32String(this string text)
        {
            if (text == null) return null;
            var crc = 0xFFFFFFFFu;
            foreach (var b in Encoding.UTF8.GetBytes(text))
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return (~crc).ToString("X8");
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                var c = i;
                for (var k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }
    }
}
