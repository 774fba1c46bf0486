/*
 * Turns a file storage name into a dynamic file system path.
 */
namespace SolveLix.CodeCruiser.Export.Data.FileStorage
{
	public interface IFileStorageExportResolver
	{
		string GetDynamicFileSystemPath(string fileStorageName);
	}
}
