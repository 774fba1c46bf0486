/*
 * Turns a field-settings model into a new PostgreSQL field view model on every call.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

internal sealed class PostgreSQLFieldViewModelFactory : IFieldViewModelFactory<PostgreSQLFieldViewModel>
{
    private readonly IServiceProvider _provider;

    public PostgreSQLFieldViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Callable only through IFieldViewModelFactory&lt;PostgreSQLFieldViewModel&gt;.
    /// </summary>
    PostgreSQLFieldViewModel IFieldViewModelFactory<PostgreSQLFieldViewModel>.Create(IDatabaseFieldSettings model)
    {
        return new PostgreSQLFieldViewModel(model);
    }
}
