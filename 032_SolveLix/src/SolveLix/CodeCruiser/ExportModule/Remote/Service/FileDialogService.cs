/*
 * IFileDialogService registered by the Remote module's containers; neither method shows a dialog,
 * and each returns null instead of a file path.
 */
using BusinessFramework.Client.Contracts.Files;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;
using Microsoft.Win32;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service;

class FileDialogService : IFileDialogService
{
    public string OpenFileDialog()
    {
        return null;
    }

    public string SaveAsFileDialog(string filter=null, string defaultFileName = null)
    {
        return null;
    }
}
