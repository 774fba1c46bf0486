using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    /// <summary>
    /// A typed parameter passed to a wizard.
    /// </summary>
    public interface IWizardParameter : IInputMember, IUniqueTypedMember, IContextCloneable<IWizardParameter>
    {
    }
}
