namespace SolveLix.Services.Contracts
{
    public interface IMandatoryUpdateService
    {
        /// <summary>
        /// Installs a required update; false when start-up must stop because the installer took
        /// over.
        /// </summary>
        bool TryApply(IUpdateInfo updateInfo);
    }
}
