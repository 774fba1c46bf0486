
namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    /// <summary>
    /// Explicit numbers are part of the persisted form; keep them unchanged when adding values.
    /// </summary>
    public enum ActionType
    {
        None = 0,

        WizardCreateNew = 1,

        WizardEdit = 2,

        WizardView = 3,

        DeleteEntity = 4,

        Refresh = 5,

        OpenReports = 6,

        Report = 7,

        ChangeStatus = 8,

        CreateNewFromScreensGroup = 51,

        CustomServer = 100,

        CustomClient = 101,

        /// <summary>
        /// Runs a wizard method; only this type links wizard method results.
        /// </summary>
        Execute = 9,
        /// <summary>
        /// Groups other actions; it has no client service method of its own.
        /// </summary>
        Composite = 10,
    }
}
