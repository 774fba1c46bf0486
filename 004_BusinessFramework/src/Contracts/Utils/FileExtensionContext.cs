namespace BusinessFramework.Contracts.Utils;

/// <summary>
/// File extension (with the dot) and the file dialog filter for it.
/// </summary>
public sealed class FileExtensionContext(string extension, string filter)
{
	public string Extension { get; } = extension;
	public string Filter { get; } = filter;
}
