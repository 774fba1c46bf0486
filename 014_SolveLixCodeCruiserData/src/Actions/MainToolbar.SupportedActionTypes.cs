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
            ActionType.OpenReports,
            ActionType.Report,
            ActionType.CustomClient,
            ActionType.CustomServer
        ];
    }
}
