/*
 * Creates a MySQL field view model from a field settings model. Create is an explicit interface
 * implementation of the field factory contract.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLFieldViewModelFactory : IFieldViewModelFactory<MySQLFieldViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLFieldViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// A new view model is returned on every call.
    /// </summary>
    MySQLFieldViewModel IFieldViewModelFactory<MySQLFieldViewModel>.Create(IDatabaseFieldSettings model)
    {
        return new MySQLFieldViewModel(model);
    }
}
