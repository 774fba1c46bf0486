/*
 * Builds and holds the settings for one exported or imported project file: its name, folder,
 * encoding, project item type and project file metadata. Create reads the
 * ExportImportFormatAttribute of the export object's runtime type and checks it against the
 * optional parent configuration. It then fills the path and metadata and asks the export object
 * for its name. Export later hands the stream straight to that same export object.
 */
using System;
using System.IO;
using System.Text;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Contracts
{
    /// <summary>
    /// Export or import configuration of file in the Visual Studio project(solution)
    /// </summary>
    public sealed class ExportImportConfiguration : IExportImportConfiguration
    {
        /// <summary>
        /// Steps run in a fixed order. The parent's FileName, Path and ExtraPath are copied before
        /// the export object edits the metadata and names the file. The default directory is looked
        /// up last, and only when Path is still empty.
        /// </summary>
        internal static ExportImportConfiguration Create(IExportData exportObject, string path, IExportImportConfiguration dependUpon, string extraPath, bool overrideExisted = false)
        {
            var type = exportObject.GetType();
            var format = type.GetAttribute<ExportImportFormatAttribute>();
            if(format == null)
                throw new InvalidOperationException($"Export format attribute is missing for type '{type.FullName}'.");

            var exportImportConfiguration = new ExportImportConfiguration(exportObject, format.Encoding, overrideExisted);
            // A format marked DependentUpon needs a parent configuration, and any other format
            // must not get one; either mismatch throws before anything else is filled.
            if (format.DependentUpon && dependUpon == null || !format.DependentUpon && dependUpon != null)
            {
                throw new InvalidOperationException(
                    $"Export configuration mismatch for '{type.FullName}': " +
                    $"DependentUpon={format.DependentUpon}, HasDependUpon={dependUpon != null}.");
            }

            exportImportConfiguration.ProjectItemType = format.ProjectItemType;
            exportImportConfiguration.Path = path ?? string.Empty;
            exportImportConfiguration.ExtraPath = extraPath ?? string.Empty;
            var meta = new ProjectFileMetaInformation
            {
                SubType = format.SubType
            };
            
            if (dependUpon != null)
            {
                exportImportConfiguration.DependUponFileName = meta.DependentUpon 
                    = dependUpon.FileName;
                exportImportConfiguration.Path = dependUpon.Path;
                exportImportConfiguration.ExtraPath = dependUpon.ExtraPath;
            }

            (exportObject as IExportDataWithExtraMetaInfo)?.HandleMetaInformation(ref meta);
            // meta is stored only after the export object has had its chance to edit it by ref;
            // ProjectFileMetaInformation is a struct, so the ref is what lets those edits reach
            // this copy.
            exportImportConfiguration.MetaInformation = meta;
            // Without a parent, DependUponFileName is null and Path.GetFileNameWithoutExtension
            // returns null, so GetExportName receives null. With a parent file named Order.cs it
            // receives Order; if it returns Order.generated and the format extension is .cs,
            // FileName becomes Order.generated.cs.
            var exportName = exportObject.GetExportName(System.IO.Path.GetFileNameWithoutExtension(exportImportConfiguration.DependUponFileName));
            exportImportConfiguration.FileName = exportName + format.Extension;
            // This also applies when a parent was given but its own Path is empty.
            if (string.IsNullOrEmpty(exportImportConfiguration.Path))
            {
                var defaultDirectory = type.GetAttribute<DefaultDirectoryNameAttribute>();
                if (defaultDirectory != null)
                {
                    exportImportConfiguration.Path = defaultDirectory.Path;
                }
            }

            return exportImportConfiguration;
        }

        private ExportImportConfiguration(IExportData exportObject, Encoding encoding, bool overrideExisted)
        {
            ExportObject = exportObject;
            Encoding = encoding;
            OverrideExisted = overrideExisted;
        }

        /// <summary>
        /// Create leaves both export paths null.
        /// </summary>
        public string ExportPath { get; set; }

        public string ExportFilePath { get; set; }

        public ProjectItemTypes ProjectItemType { get; private set; }

        public string DependUponFileName { get; private set; }

        public string FileName { get; private set; }

        public string Path { get; private set; }

        public string ExtraPath { get; private set; }

        public ProjectFileMetaInformation MetaInformation { get; private set;}

        public string NameMustContains { get;}

        public Encoding Encoding { get; }
        
        public bool OverrideExisted { get; }

        private IExportData ExportObject { get; set; }

        public void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform)
        {
            ExportObject.Export(stream, context, platform, sqlPlatform);
        }

        /// <summary>
        /// Returns false when the name without extension is blank, for example a FileName of only
        /// .cs; when NameMustContains is blank any other name passes, otherwise the check is
        /// ordinal and case-sensitive.
        /// </summary>
        public bool ValidateName()
        {
            var exportName = System.IO.Path.GetFileNameWithoutExtension(FileName);
            if (string.IsNullOrWhiteSpace(exportName))
                return false;
            var mustContains = NameMustContains;
            return string.IsNullOrWhiteSpace(mustContains) || exportName.Contains(mustContains);
        }
    }
}
