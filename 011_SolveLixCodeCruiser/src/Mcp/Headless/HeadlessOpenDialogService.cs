using System;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.Mcp.Headless;

/// <summary>
/// Non-interactive <see cref="IOpenDialogService"/>. No dialog is shown:
/// single-path requests return the supplied file name or initial path (or an
/// empty string), multi-path requests return an empty array.
/// </summary>
internal sealed class HeadlessOpenDialogService : IOpenDialogService
{
    /// <summary>
    /// Returns fileName if given, else intialPath, else an empty string. For example fileName null
    /// and intialPath "out" gives "out". checkIfExists is ignored.
    /// </summary>
    public string SaveFile(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string intialPath = null, bool checkIfExists = false)
    {
        return fileName ?? intialPath ?? string.Empty;
    }

    /// <summary>
    /// Uses the same fallback order as SaveFile. The path is not checked, so it may not exist.
    /// </summary>
    public string OpenFile(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string intialPath = null)
    {
        return fileName ?? intialPath ?? string.Empty;
    }

    /// <summary>
    /// Always an empty array, never null, so callers can loop over it without a null check.
    /// </summary>
    public string[] OpenFiles(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string intialPath = null)
    {
        return Array.Empty<string>();
    }

    /// <summary>
    /// Returns intialPath, or an empty string when it is null; currentPathKey is ignored.
    /// </summary>
    public string OpenFolder(string title, string currentPathKey = null, string intialPath = null)
    {
        return intialPath ?? string.Empty;
    }

    public string[] OpenFolders(string title, string currentPathKey = null, string intialPath = null)
    {
        return Array.Empty<string>();
    }
}
