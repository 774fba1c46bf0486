/*
 * Reads and writes side files that sit next to the current project file, each named from that file
 * plus a suffix. Every Save and Load first checks WriteToSeparateFileSupported and does nothing
 * when it is false; in that case the loads return null or false. Saving refuses to overwrite: an
 * existing target raises a JsonException, while loading a missing file returns null or false. Text
 * goes through UTF-8 unless another encoding is given, and the stream variants copy bytes
 * directly.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using SolveLix.Common.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

/// <summary>
/// Handles serialization relative to the module project path.
/// </summary>
internal sealed class CurrentFileSerializationContext : ICurrentFileSerializationContext
{
    private readonly string _filePath;

    public CurrentFileSerializationContext(string filePath, bool writeToSeparateFileSupported)
    {
        _filePath = filePath ?? string.Empty;

        // Only a null path turns side files off. An empty path keeps the flag set, while
        // CurrentFilePath reports null.
        WriteToSeparateFileSupported = writeToSeparateFileSupported && filePath != null;
    }

    public bool WriteToSeparateFileSupported { get; }

    public string CurrentFilePath
    {
        // Empty or whitespace-only paths read as null.
        get => string.IsNullOrWhiteSpace(_filePath) ? null : _filePath;
    }

    public void Save(string nameSuffix, string fileExtension, string contents, Encoding? encoding = null)
    {
        if (!WriteToSeparateFileSupported)
        {
            return;
        }

        var fileName = GetFileName(nameSuffix, fileExtension);
        CheckExistAndThrow(fileName);
        File.WriteAllText(fileName, contents, encoding ?? Encoding.UTF8);
    }

    public void Save(string nameSuffix, string fileExtension, Func<Stream> contentFunc)
    {
        if (!WriteToSeparateFileSupported)
        {
            return;
        }

        var fileName = GetFileName(nameSuffix, fileExtension);
        CheckExistAndThrow(fileName);
        // The source stream returned by the callback is disposed here along with the file stream.
        using var sourceStream = contentFunc();
        using var destinationStream = File.OpenWrite(fileName);
        sourceStream.CopyTo(destinationStream);
        destinationStream.Close();
    }

    public string Load(string nameSuffix, string fileExtension, Encoding encoding = null)
    {
        if (!WriteToSeparateFileSupported)
        {
            return null;
        }

        var fileName = GetFileName(nameSuffix, fileExtension);
        return File.Exists(fileName) ? File.ReadAllText(fileName, encoding ?? Encoding.UTF8) : null;
    }

    public bool Load(string nameSuffix, string fileExtension, Stream stream)
    {
        if (!WriteToSeparateFileSupported)
        {
            return false;
        }

        var fileName = GetFileName(nameSuffix, fileExtension);
        if (!File.Exists(fileName))
        {
            return false;
        }

        using var sourceStream = File.OpenRead(fileName);
        sourceStream.CopyTo(stream);
        sourceStream.Close();
        return true;
    }

    private void CheckExistAndThrow(string file)
    {
        if (File.Exists(file))
        {
            throw new JsonException($"File '{file}' already exists.");
        }
    }

    private string GetFileName(string nameSuffix, string fileExtension)
    {
        // Keeps the directory and drops the original extension. For example, "proj/mod.json" with
        // suffix "layout" and extension ".xml" gives "proj/mod.layout.xml", so the extension must
        // carry its own dot.
        return Path.Combine(Path.GetDirectoryName(_filePath) ?? string.Empty, Path.GetFileNameWithoutExtension(_filePath) + "." + nameSuffix + fileExtension);
    }
}
