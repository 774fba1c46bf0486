namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    /// <summary>
    /// An input value as read from JSON, waiting to be resolved once its context is known.
    /// </summary>
    public interface IInputValueJson : IInputValue
    {
    }
}
