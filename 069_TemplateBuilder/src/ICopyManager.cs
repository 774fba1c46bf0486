namespace TemplateBuilder;

public interface ICopyManager
{
    /// <summary>
    /// The folder the template is copied into.
    /// </summary>
    string Destination { get; }

    void Copy();
}
