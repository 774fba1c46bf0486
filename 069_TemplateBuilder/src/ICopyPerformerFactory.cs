namespace TemplateBuilder;

public interface ICopyPerformerFactory
{
    /// <summary>
    /// The performer for a template file, or null when the file is copied as it is.
    /// </summary>
    ICopyPerformer GetPerformer(string sourcePath);
}
