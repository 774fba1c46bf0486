namespace SolveLix.Services.Contracts
{
    public interface ICheckForUpdatesDialogService
    {
        /// <summary>
        /// Asks the user about the update and acts on the answer.
        /// </summary>
        void Show(IUpdateInfo updateInfo, bool mandatory = false);
    }
}
