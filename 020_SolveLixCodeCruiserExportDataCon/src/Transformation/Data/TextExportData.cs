/*
 * Base for text exports: Export writes the string from GetText to the stream with the encoding of
 * the context's export file, then closes the stream by disposing the writer.
 */
using System.IO;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data
{
    public abstract class TextExportData : IExportData
    {
        public void Export(Stream stream, ITransformationContext context, IPlatform platform)
        {
            using (var writer = new StreamWriter(stream, context.ExportFile.Encoding))
            {
                writer.Write(GetText(context, platform));
            }
        }

        /// <summary>
        /// Virtual, so a subclass can use sqlPlatform; this version drops it and writes the same
        /// text as the three-argument overload.
        /// </summary>
        public virtual void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform)
        {
            Export(stream, context, platform);
        }

        public abstract string GetExportName(string dependUponExportName);

        protected abstract string GetText(ITransformationContext context, IPlatform platform);
    }
}
