namespace TemplateBuilder;

/// <summary>
/// Copies one template file in its own way instead of a plain file copy.
/// </summary>
public interface ICopyPerformer
{
    bool CanCopy(string sourcePath);

    void Copy(string sourcePath, string destinationPath);
}
