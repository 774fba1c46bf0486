namespace SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations
{
    /// <summary>
    /// Stage of a remote build task; the values are the ids of the service's stage rows.
    /// </summary>
    public enum BuildTaskStageType
    {
        QueuedForProcessing = 1
    }

    /// <summary>
    /// Status of a remote build task; the values are the ids of the service's status rows.
    /// </summary>
    public enum BuildTaskStatusType
    {
        ReadyForProcessing = 1,
        ReadyForSynchronization,
        Ready,
        Crashed,
        Canceled
    }
}
