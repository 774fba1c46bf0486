/*
 * Base for exports whose content is a byte array: GetBytes supplies the bytes, and Export writes
 * them raw, ignoring the context and both platforms.
 */
using System.IO;
using System.Text;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data
{
    public abstract class BinaryExportData : IExportDataWithExtraMetaInfo
    {
        public void Export(Stream stream, ITransformationContext context, IPlatform platform)
        {
            // Write(byte[]) writes the array with no length prefix, and disposing the writer
            // closes the stream.
            using (var writer = new BinaryWriter(stream, Encoding.Default))
            {
                writer.Write(GetBytes());
            }
        }

        public void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform)
        {
            Export(stream, context, platform);
        }

        public abstract string GetExportName(string dependUponExportName);

        protected abstract byte[] GetBytes();

        /// <summary>
        /// Leaves the metadata exactly as Create built it.
        /// </summary>
        public void HandleMetaInformation(ref ProjectFileMetaInformation information)
        {
        }
    }
}
