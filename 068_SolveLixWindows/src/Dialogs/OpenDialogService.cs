using System.IO;
using Microsoft.Win32;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// File and folder pickers. A currentPathKey names the folder remembered between openings, which
/// derived classes store; an explicit initial directory wins over it. Cancel returns null.
/// </summary>
public abstract class OpenDialogService : IOpenDialogService
{
    protected abstract string GetCurrentPath(string currentPathKey);

    protected abstract void SaveCurrentPath(string currentPathKey, string value);

    public string OpenFile(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string initialDirectory = null)
    {
        var dialog = new OpenFileDialog { Title = title, DefaultExt = defaultExt, Filter = filter, FileName = fileName ?? string.Empty };
        // The folder of the chosen file is remembered, not the file itself.
        return Show(dialog, currentPathKey, initialDirectory) ? Remember(currentPathKey, dialog.FileName, Path.GetDirectoryName(dialog.FileName)) : null;
    }

    public string SaveFile(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string initialDirectory = null, bool checkIfExists = false)
    {
        var dialog = new SaveFileDialog { Title = title, DefaultExt = defaultExt, Filter = filter, FileName = fileName ?? string.Empty, OverwritePrompt = checkIfExists };
        return Show(dialog, currentPathKey, initialDirectory) ? Remember(currentPathKey, dialog.FileName, Path.GetDirectoryName(dialog.FileName)) : null;
    }

    public string OpenFolder(string title, string currentPathKey = null, string initialDirectory = null)
    {
        var dialog = new OpenFolderDialog { Title = title };
        // For a folder, the chosen folder is both the result and the remembered path.
        return Show(dialog, currentPathKey, initialDirectory) ? Remember(currentPathKey, dialog.FolderName, dialog.FolderName) : null;
    }

    private bool Show(CommonItemDialog dialog, string currentPathKey, string initialDirectory)
    {
        // A non-null initialDirectory wins even when it does not exist. In that case the dialog's
        // own default is used, not the remembered folder.
        var directory = initialDirectory ?? (currentPathKey == null ? null : GetCurrentPath(currentPathKey));
        if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
        {
            dialog.InitialDirectory = directory;
        }

        // ShowDialog returns bool?; only true counts, so Cancel or closing gives false.
        return dialog.ShowDialog() == true;
    }

    private string Remember(string currentPathKey, string path, string directory)
    {
        // Without a key nothing is stored.
        if (currentPathKey != null)
        {
            SaveCurrentPath(currentPathKey, directory);
        }

        return path;
    }
}
