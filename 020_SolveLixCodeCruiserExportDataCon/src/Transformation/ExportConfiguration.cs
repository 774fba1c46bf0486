/*
 * Describes one exported file: its paths and name, encoding, project item type and meta
 * information, and whether an existing file is overwritten. Export writes the file to a stream
 * using both a code and an SQL platform, and IExportImportProfile exposes one such configuration.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.IO;
using System.Text;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    public interface IExportImportConfiguration
    {
        string ExportPath { get; set; }
        string ExportFilePath { get; set; }


        ProjectItemTypes ProjectItemType { get; }
        ProjectFileMetaInformation MetaInformation { get; }

        string FileName { get; }
        string Path { get; }
        string ExtraPath { get; }

        string DependUponFileName { get; }

        void Export(Stream stream, ITransformationContext context ,  IPlatform platform,  IPlatform sqlPlatform);

        bool ValidateName();
        string NameMustContains { get; }

        Encoding Encoding { get; }
        bool OverrideExisted { get; }
    }

    public interface IExportImportProfile
    {
        IExportImportConfiguration ExportImportConfiguration { get; }
    }
}
