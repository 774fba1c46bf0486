/*
 * Declares four tariff actions: Cancel, Pay, PayAdmin and DuplicateTariff. Each action has a
 * CanExecute check, a confirm message and a wait message, so a caller can ask whether to offer it,
 * what to show before running it and what to show while it runs. The actions return a plain
 * ActionResult with no value.
 */
using BusinessFramework.Contracts.Actions;

namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices
{
    public interface ITariffActionService
    {
       
        #region Actions

        #region Cancel

        ActionResult Cancel(int userTariffId);

        bool CancelCanExecute();

        string CancelGetConfirmMessage();

        string CancelGetWaitMessage();
        #endregion

        #region Pay

        ActionResult Pay(int userTariffId);

        bool PayCanExecute();

        string PayGetConfirmMessage();

        string PayGetWaitMessage();

        #endregion

        #region PayAdmin

        /// <summary>
        /// Takes the same userTariffId as Pay, but it is declared as a separate action with its own
        /// check and messages.
        /// </summary>
        ActionResult PayAdmin(int userTariffId);

        bool PayAdminCanExecute();

        string PayAdminGetConfirmMessage();

        string PayAdminGetWaitMessage();

        #endregion

        #region DuplicateTariff

        /// <summary>
        /// This is the only action here that takes a tariffId; the other three take a userTariffId.
        /// </summary>
        ActionResult DuplicateTariff(int tariffId);

        bool DuplicateTariffCanExecute();

        string DuplicateTariffGetConfirmMessage();

        string DuplicateTariffGetWaitMessage();

        #endregion

        #endregion

    }
}
