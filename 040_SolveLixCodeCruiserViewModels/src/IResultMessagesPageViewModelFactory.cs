/*
 * Creates the result messages page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IResultMessagesPageViewModelFactory
    {
        ResultMessagesPageViewModel Create();
    }
}
