namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// File and folder pickers. currentPathKey names the folder remembered between openings.
    /// </summary>
    public interface IOpenDialogService
    {
        string OpenFile(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string initialDirectory = null);

        string SaveFile(string title, string defaultExt, string filter, string fileName = null, string currentPathKey = null, string initialDirectory = null, bool checkIfExists = false);

        string OpenFolder(string title, string currentPathKey = null, string initialDirectory = null);
    }
}
