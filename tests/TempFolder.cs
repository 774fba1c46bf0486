/*
 * Creates a uniquely named folder under the temp path's cc-tests subfolder for one test. It builds
 * paths and writes files inside that folder, and deletes the whole tree on Dispose.
 */
namespace CodeCruiser.Tests;

/// <summary>
/// A fresh folder under the system temp path, deleted on dispose.
/// </summary>
public sealed class TempFolder : IDisposable
{
    public TempFolder()
    {
        // Guid in "N" format (32 hex digits, no dashes) gives each instance its own folder.
        Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cc-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path);
    }

    public string Path { get; }

    public string Combine(params string[] parts) => System.IO.Path.Combine([Path, .. parts]);

    public string Write(string relative, string text)
    {
        var file = Combine(relative);
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file)!);
        File.WriteAllText(file, text);
        return file;
    }

    public void Dispose()
    {
        // IOException is swallowed so a file still held open doesn't fail the test at disposal.
        try { Directory.Delete(Path, true); } catch (IOException) { }
    }
}
