/*
 * Action contract that additionally exposes the wizard it is bound to.
 */
using JetBrains.Annotations;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public interface IWizardAction : IAction
    {
        IWizard Wizard { [UsedImplicitly] get; }
    }
}
