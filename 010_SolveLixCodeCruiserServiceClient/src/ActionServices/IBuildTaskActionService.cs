/*
 * Declares two client actions, Build and ValidateBuildTask. Each comes with a CanExecute check, a
 * confirmation message and a wait message, so a caller can gate and describe the action.
 */
using BusinessFramework.Contracts.Actions;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Service.Client.Contracts;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices
{
    public interface IBuildTaskActionService
    {
        ActionResult<bool> Build(int projectId);

        bool BuildCanExecute();

        string BuildGetConfirmMessage();

        string BuildGetWaitMessage();

        /// <summary>
        /// Unlike Build, the action result carries a collection of UserTariffFeatureQuery items
        /// instead of a bool.
        /// </summary>
        ActionResult<ICollection<UserTariffFeatureQuery>> ValidateBuildTask(BuildTask buildTask);

        bool ValidateBuildTaskCanExecute();

        string ValidateBuildTaskGetConfirmMessage();

        string ValidateBuildTaskGetWaitMessage();
    }
}
