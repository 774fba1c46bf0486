/*
 * Callback that turns a JSON value link into an input value.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    public interface IInputValueJsonSerializationContext
    {
        IInputValue HandleValueLinkJson(IInputValueJson link);
    }
}
