/*
 * Builds the import wizard's new-project page over a real service container holding the database
 * and PostgreSQL registrations. The test then checks that the name setters refuse empty values by
 * throwing and that PostgreSQL is in the page's platform list.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.Dapper;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;

namespace CodeCruiser.Tests.ViewModels;

/// <summary>
/// The new-project page of the import wizard, with the platform list of the registered view
/// model switcher.
/// </summary>
public sealed class NewSolutionPropertiesPageTests
{
    private static NewSolutionPropertiesPageViewModel Create()
    {
        var services = new ServiceCollection();
        services.AddDapperDependencies();
        services.AddDatabaseContractsDependencies();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserViewModelsContractsDependencies();
        services.AddCodeCruiserViewModelsDatabasePostgreSQLDependencies();
        var provider = services.BuildServiceProvider();
        // Only the switcher comes from the container; LocalizationService is constructed directly.
        return new NewSolutionPropertiesPageViewModel(provider.GetRequiredService<IDatabaseViewModelSwitcher>(), new LocalizationService());
    }

    [Fact]
    public void EmptyProjectName_IsRefused()
    {
        var page = Create();

        // Validation throws from the setter itself, so each assignment has to sit inside the
        // Throws lambda; both an empty string and null are refused.
        Assert.Throws<ValidationException>(() => page.SolutionName = "");
        Assert.Throws<ValidationException>(() => page.ModuleName = null);
        // The page's platform list comes from the switcher it was given, so this checks that the
        // PostgreSQL registrations above reached it.
        Assert.Contains(page.DatabasePlatforms, p => p.Platform.Name == "PostgreSQL");
    }
}
