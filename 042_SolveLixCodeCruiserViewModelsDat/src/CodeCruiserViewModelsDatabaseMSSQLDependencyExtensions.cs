/*
 * Wires the MSSQL editors into the container. One class, MSSQLViewModelFactories, is registered
 * under eight factory interfaces, each closed over an MSSQL view model type; these are the
 * interfaces DatabaseViewModelManager resolves through IViewModelFactory. MSSQLViewModelManager is
 * added as an IDatabaseViewModelManager. Each factory method constructs its view model directly,
 * and only the connection editor and the two import overviews pull further services from the
 * provider, at call time.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Import;
using SolveLix.Common;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public static class CodeCruiserViewModelsDatabaseMSSQLDependencyExtensions
	{
		/// <summary>
		/// Registers the MSSQL editor factories and the MSSQL view model manager, as the other
		/// platforms do.
		/// </summary>
		public static void AddCodeCruiserViewModelsDatabaseMSSQLDependencies(this IServiceCollection services)
		{
			// Each descriptor names the implementation type itself, so the container keeps a
			// separate scoped MSSQLViewModelFactories instance per interface rather than one
			// instance shared across all eight.
			services.Add(new ServiceDescriptor(typeof(IConnectionSettingsViewModelFactory<MSSQLConnectionSettingsViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IDataObjectIndexSettingsViewModelFactory<MSSQLDataObjectIndexSettingsViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IDataObjectRelationSettingsViewModelFactory<MSSQLDataObjectRelationSettingsViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IDataObjectSettingsViewModelFactory<MSSQLDataObjectSettingsViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IFieldViewModelFactory<MSSQLFieldViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IDatabasePlatformSettingsViewModelFactory<MSSQLPlatformSettingsViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IFactory<MSSQLSelectedObjectsOverviewViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));
			services.Add(new ServiceDescriptor(typeof(IFactory<MSSQLSelectedRelationsOverviewViewModel>), typeof(MSSQLViewModelFactories), ServiceLifetime.Scoped));

			// The manager is added rather than replacing anything, so it sits beside the other
			// platforms' managers in the IEnumerable<IDatabaseViewModelManager> that
			// DatabaseViewModelSwitcher receives; as a singleton, one instance serves the whole
			// application.
			services.Add(new ServiceDescriptor(typeof(IDatabaseViewModelManager), typeof(MSSQLViewModelManager), ServiceLifetime.Singleton));
		}
	}

	/// <summary>
	/// Builds the MSSQL editors; command and window services come from the provider on each call.
	/// </summary>
	internal sealed class MSSQLViewModelFactories :
		IConnectionSettingsViewModelFactory<MSSQLConnectionSettingsViewModel>,
		IDataObjectIndexSettingsViewModelFactory<MSSQLDataObjectIndexSettingsViewModel>,
		IDataObjectRelationSettingsViewModelFactory<MSSQLDataObjectRelationSettingsViewModel>,
		IDataObjectSettingsViewModelFactory<MSSQLDataObjectSettingsViewModel>,
		IFieldViewModelFactory<MSSQLFieldViewModel>,
		IDatabasePlatformSettingsViewModelFactory<MSSQLPlatformSettingsViewModel>,
		IFactory<MSSQLSelectedObjectsOverviewViewModel>,
		IFactory<MSSQLSelectedRelationsOverviewViewModel>
	{
		/// <summary>
		/// Used only inside the Create methods, so the services they need are resolved per call
		/// instead of being held as fields.
		/// </summary>
		private readonly IServiceProvider _provider;

		public MSSQLViewModelFactories(IServiceProvider provider)
		{
			_provider = provider;
		}

		/// <summary>
		/// These are explicit interface implementations: each Create is reachable only through its
		/// factory interface, which is how GetFactory hands it out. The platform manager comes from
		/// the caller; GetRequiredService throws InvalidOperationException when ICommandFactory or
		/// IWindowsService is not registered.
		/// </summary>
		MSSQLConnectionSettingsViewModel IConnectionSettingsViewModelFactory<MSSQLConnectionSettingsViewModel>.Create(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager)
			=> new MSSQLConnectionSettingsViewModel(model, databasePlatformManager, _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>());

		/// <summary>
		/// The index, relation, data object, field and platform settings editors need nothing but
		/// their model.
		/// </summary>
		MSSQLDataObjectIndexSettingsViewModel IDataObjectIndexSettingsViewModelFactory<MSSQLDataObjectIndexSettingsViewModel>.Create(IDatabaseDataObjectIndexSettings model)
			=> new MSSQLDataObjectIndexSettingsViewModel(model);

		MSSQLDataObjectRelationSettingsViewModel IDataObjectRelationSettingsViewModelFactory<MSSQLDataObjectRelationSettingsViewModel>.Create(IDatabaseDataObjectRelationSettings model)
			=> new MSSQLDataObjectRelationSettingsViewModel(model);

		MSSQLDataObjectSettingsViewModel IDataObjectSettingsViewModelFactory<MSSQLDataObjectSettingsViewModel>.Create(IDatabaseDataObjectSettings model)
			=> new MSSQLDataObjectSettingsViewModel(model);

		MSSQLFieldViewModel IFieldViewModelFactory<MSSQLFieldViewModel>.Create(IDatabaseFieldSettings model)
			=> new MSSQLFieldViewModel(model);

		MSSQLPlatformSettingsViewModel IDatabasePlatformSettingsViewModelFactory<MSSQLPlatformSettingsViewModel>.Create(IDatabaseConnectionSettings model)
			=> new MSSQLPlatformSettingsViewModel(model);

		/// <summary>
		/// The overviews take the command factory, the window service and the dialog commands,
		/// resolved anew on every call.
		/// </summary>
		MSSQLSelectedObjectsOverviewViewModel IFactory<MSSQLSelectedObjectsOverviewViewModel>.Create()
			=> new MSSQLSelectedObjectsOverviewViewModel(_provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());

		/// <summary>
		/// Takes the same three services as the objects overview; the subclass adds its table
		/// columns.
		/// </summary>
		MSSQLSelectedRelationsOverviewViewModel IFactory<MSSQLSelectedRelationsOverviewViewModel>.Create()
			=> new MSSQLSelectedRelationsOverviewViewModel(_provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());
	}
}
