/*
 * Uploads and reads files by a nullable integer id; GetNoFileId also returns a nullable id.
 */
namespace BusinessFramework.Client.Contracts.Services;

public interface IFileManagementService
{
    int? GetNoFileId();

    int? UploadFile(string name, byte[] body);

    byte[] GetFile(int? id);

    string GetFileName(int? id);
}
