using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.IO;

namespace SolveLix.CodeCruiser.Export.Data.ExportContainers
{
    /// <summary>
    /// Export container which saves content to file.
    /// </summary>
    public abstract class FileContainerRealExport : ContainerRealExport
    {
        /// <inheritdoc />
        protected FileContainerRealExport(string filePath, IInitializationExportContext context, IExportManager exportManager, IExportDataTypeManager typesManager, IExportPermissionsContainer security, IExportGlobalContextsContainer globalContexts, ICommonUsings usings)
            : base(context, exportManager, typesManager, security, globalContexts, usings)
        {
            // The path is stored as given; Dir, Name and FileName are worked out from it on every
            // read.
            this.FilePath = filePath;
        }

        /// <summary>
        /// Gets file path of this exporting mapping.
        /// </summary>
        public string FilePath { get; private set; }

        /// <inheritdoc />
        public override string Dir => Path.GetDirectoryName(this.FilePath);

        /// <inheritdoc />
        public override string Name => Path.GetFileNameWithoutExtension(this.FilePath);

        /// <summary>
        /// Gets file name of this exporting mapping.
        /// </summary>
        public string FileName => Path.GetFileName(this.FilePath);
    }
}
