/*
 * Writes generated text to a stream as UTF-8 without a byte order mark; disposing the StreamWriter
 * also closes the stream passed in, so nothing can be written to it afterwards.
 */
using System.IO;
using System.Text;

namespace SolveLix.CodeCruiser.Export.Data.Contracts
{
    public static class ExportHelper
    {
        public static Encoding Utf8BomEncoding = new UTF8Encoding(true);
        public static Encoding DefaultEncoding = new UTF8Encoding(false);

        public static void SaveGeneratedText(Stream stream, string generatedText)
        {
            using (var streamWriter = new StreamWriter(stream, DefaultEncoding))
            {
                streamWriter.Write(generatedText);
            }
        }
    }
}
