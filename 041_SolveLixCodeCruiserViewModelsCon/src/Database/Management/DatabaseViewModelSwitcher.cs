using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management
{
    /// <summary>
    /// Picks the view model manager of a platform among the registered ones; the default follows
    /// the platform switcher's default.
    /// </summary>
    public sealed class DatabaseViewModelSwitcher : DatabaseSwitcher<IDatabaseViewModelManager>, IDatabaseViewModelSwitcher
    {
        public DatabaseViewModelSwitcher(IDatabasePlatformSwitcher switcher, IEnumerable<IDatabaseViewModelManager> managers)
            : base(switcher, managers)
        {
        }

        public IEnumerable<DatabasePlatformDecorator> GetPlatformList() => GetAll().Select(m => m.CreatePlatformDecorator());
    }

    /// <summary>
    /// A platform with the name shown for it in platform lists.
    /// </summary>
    public sealed class DatabasePlatformDecorator
    {
        public DatabasePlatformDecorator(DatabasePlatform platform, string name)
        {
            Platform = platform;
            Name = name;
        }

        public DatabasePlatform Platform { get; }

        public string Name { get; }
    }

    /// <summary>
    /// Hands the managers the editor factories registered by the platform parts.
    /// </summary>
    public interface IViewModelFactory
    {
        TFactory GetFactory<TFactory>();
    }

    internal sealed class ViewModelFactory : IViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        public TFactory GetFactory<TFactory>() => _provider.GetRequiredService<TFactory>();
    }
}
