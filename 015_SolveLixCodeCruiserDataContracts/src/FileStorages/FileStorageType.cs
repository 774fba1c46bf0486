/*
 * Kinds of file storage; Custom is zero, so it is the default.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.FileStorages
{
    public enum FileStorageType
    {
        Custom = 0,

        FileSystem,

        Database,

        AzureBlob,

        S3
    }
}
