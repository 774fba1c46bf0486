/*
 * Presents file storages under the export name "web.filestorages", together with the default
 * storage name and the default database connection. Has tells whether any storage of a given type
 * exists. Each per-type property filters the collection and wraps every match, so its settings are
 * read as the concrete settings class. The filtering is lazy and reruns on each enumeration, so it
 * reflects the collection as it is at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Configuration
{
    [ConfigExportImportFormat]
    public sealed class FileStoragesConfigExport : NamedTextTransformExportData
    {
        public FileStoragesConfigExport(string defaultStorageName, IDatabaseConnection defaultConnection, IReadOnlyCollection<IFileStorage> fileStorages) : base("web.filestorages")
        {
            Default = defaultStorageName;
            FileStorages = fileStorages;
            DefaultConnection = defaultConnection;
        }

        public string Default { get; }

        public IDatabaseConnection DefaultConnection { get; }

        /// <summary>
        /// This property has a public setter, so Has and the per-type properties read whichever
        /// collection is assigned when they run.
        /// </summary>
        public IReadOnlyCollection<IFileStorage> FileStorages { get; set; }

        /// <summary>
        /// Returns true only if at least one storage has that type; an empty collection gives
        /// false.
        /// </summary>
        public bool Has(FileStorageType type) => FileStorages.Any(fs => fs.Type == type);

        public IEnumerable<FileStorageConfigExport<FileSystemFileStorageSettings>> FileSystem => GetExports<FileSystemFileStorageSettings>(FileStorageType.FileSystem);

        public IEnumerable<FileStorageConfigExport<DatabaseFileStorageSettings>> Database => GetExports<DatabaseFileStorageSettings>(FileStorageType.Database);

        public IEnumerable<FileStorageConfigExport<AzureBlobFileStorageSettings>> AzureBlob => GetExports<AzureBlobFileStorageSettings>(FileStorageType.AzureBlob);

        public IEnumerable<FileStorageConfigExport<CustomFileStorageSettings>> Custom => GetExports<CustomFileStorageSettings>(FileStorageType.Custom);

        public IEnumerable<FileStorageConfigExport<S3FileStorageSettings>> S3Storage => GetExports<S3FileStorageSettings>(FileStorageType.S3);

        /// <summary>
        /// Nothing is filtered or wrapped until the result is enumerated, and each enumeration
        /// creates new wrapper objects.
        /// </summary>
        private IEnumerable<FileStorageConfigExport<T>> GetExports<T>(FileStorageType type) where T : IFileStorageSettings
            => FileStorages.Where(fs => fs.Type == type).Select(fs => new FileStorageConfigExport<T>(fs));

        public sealed class FileStorageConfigExport<T> where T : IFileStorageSettings
        {
            private readonly IFileStorage _storage;

            public FileStorageConfigExport(IFileStorage storage)
            {
                _storage = storage;
            }

            public string Name { get => _storage.Name; }

            /// <summary>
            /// The cast runs on every read; a non-null Settings object that is not a T throws
            /// InvalidCastException, so a storage's Type must match its settings class.
            /// </summary>
            public T Settings { get => (T)_storage.Settings; }
        }
    }
}
