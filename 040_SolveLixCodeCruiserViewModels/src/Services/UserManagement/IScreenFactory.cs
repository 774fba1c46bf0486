/*
 * Creates a Screen, resolving data sources and wizards by string key through the two callbacks it
 * is given.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenFactory
    {
        Screen Create(Func<string, IDataSource> dataSourceProvider, Func<string, Wizard> wizardProvider);
    }
}
