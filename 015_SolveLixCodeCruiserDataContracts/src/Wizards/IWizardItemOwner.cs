/*
 * Defines a tree item that owns an AdvList of wizard items; IWizard extends it.
 */
using SolveLix.Common.Collections;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public interface IWizardItemOwner :
        SolveLix.Data.Contracts.ITreeItemModel, ISystem
    {
        AdvList<IWizardItem> Items { get; }
    }
}
