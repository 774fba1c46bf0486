/*
 * Creates the relation selection page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ISelectRelationsPageViewModelFactory
    {
        SelectRelationsPageViewModel Create();
    }
}
