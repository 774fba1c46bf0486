using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.FileStorage
{
    /// <summary>
    /// Represents transformation data for generation file storage save options switcher for input entities.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public class FileStorageSaveOptionsSwitcherExport : NamedTextTransformExportData
    {
        /// <summary>
        /// Kept as given; the collection is not copied, so later changes by the caller through
        /// another reference show up in Resolvers.
        /// </summary>
        private IReadOnlyCollection<FileStorageSaveOptionsResolverExport> _resolvers;

        /// <param name="resolvers">Contains transformation data for generation file storage save options resolvers.</param>
        public FileStorageSaveOptionsSwitcherExport(IReadOnlyCollection<FileStorageSaveOptionsResolverExport> resolvers)
            : base("FileStorageSaveOptionsSwitcher")
        {
            _resolvers = resolvers;
        }

        /// <summary>
        /// Gets contains transformation data for generation file storage save options resolvers.
        /// </summary>
        public IReadOnlyCollection<FileStorageSaveOptionsResolverExport> Resolvers => _resolvers;
    }
}
