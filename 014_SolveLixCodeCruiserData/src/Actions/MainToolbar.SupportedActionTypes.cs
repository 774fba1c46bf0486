using SolveLix.CodeCruiser.Data.Contracts.Actions;

namespace SolveLix.CodeCruiser.Data.Actions
{
    public sealed partial class MainToolbar
    {
        /// <summary>
        /// The main toolbar runs actions that need no record: reports and custom actions.
        /// </summary>
        public ActionType[] SupportedActionTypes =>
        [
            ActionType.OpenReport,
            ActionType.Report,
            ActionType.CustomClientAction,
            ActionType.CustomServerAction
        ];
    }
}
