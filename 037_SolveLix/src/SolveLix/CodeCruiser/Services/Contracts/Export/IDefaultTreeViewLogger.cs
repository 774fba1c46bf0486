namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// The application's main tree view log (the validation pane).
    /// </summary>
    public interface IDefaultTreeViewLogger : ITreeViewLogger
    {
    }
}
