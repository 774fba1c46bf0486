namespace SolveLix.Services.Contracts.Commands
{
    /// <summary>
    /// Kind of a <see cref="ICustomCommand"/>.
    /// </summary>
    public enum CommandType
    {
        Custom
    }
}
