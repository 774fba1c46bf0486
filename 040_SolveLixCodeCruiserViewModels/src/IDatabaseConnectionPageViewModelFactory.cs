/*
 * Creates the database connection page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IDatabaseConnectionPageViewModelFactory
    {
        DatabaseConnectionPageViewModel Create();
    }
}
