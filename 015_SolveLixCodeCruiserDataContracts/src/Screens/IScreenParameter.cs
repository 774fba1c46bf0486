using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    /// <summary>
    /// A typed parameter passed to a screen.
    /// </summary>
    public interface IScreenParameter : IInputMember, IUniqueTypedMember, IContextCloneable<IScreenParameter>
    {
    }
}
