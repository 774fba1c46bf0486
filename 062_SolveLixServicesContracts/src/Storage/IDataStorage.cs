namespace SolveLix.Services.Contracts.Storage
{
    /// <summary>
    /// Interface defining a service to object configuration storing.
    /// </summary>
    public interface IDataStorage : IStorage
    {
        /// <summary>
        /// Full path to storage on OS
        /// </summary>
        string FullPathToDataStorage { get; }

        /// <summary>
        /// Indication if data storage exists.
        /// </summary>
        bool IsDataStorageExist { get; }

        /// <summary>
        /// Storage length in bytes.
        /// </summary>
        double DataStorageLength { get; }

        /// <summary>
        /// Storage length in MB.
        /// </summary>
        double DataStorageLengthMb { get; }
    }
}
