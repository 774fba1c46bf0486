/*
 * Contracts for data that writes its export to a stream, using a transformation context and either
 * one platform or a platform plus an SQL platform. Sub-interfaces add a name or a hook for project
 * file meta information.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.IO;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data
{
    public interface IExportData
    {
        string GetExportName(string dependUponExportName);

        void Export(Stream stream, ITransformationContext context, IPlatform platform);

        void Export(Stream stream,
            ITransformationContext context,
            IPlatform platform,
            IPlatform sqlPlatform);
    }

    public interface INamedTextTransformExportData : IExportData
    {
        string Name { get; }
    }

    public interface IExportDataWithExtraMetaInfo : IExportData
    {
        void HandleMetaInformation(ref ProjectFileMetaInformation information);
    }
}
