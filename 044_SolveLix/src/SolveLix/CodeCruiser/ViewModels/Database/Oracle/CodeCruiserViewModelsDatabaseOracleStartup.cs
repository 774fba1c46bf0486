/*
 * Registers the Oracle view-model factories and the view-model manager with the
 * dependency-injection container, and defines those factories. Each factory is bound against its
 * generic factory interface closed over the concrete Oracle view model, so a request for
 * IFieldViewModelFactory<OracleFieldViewModel> yields OracleFieldViewModelFactory. The factories
 * keep the IServiceProvider they were built with. Where a view model needs commands, windows or
 * dialog services, those are resolved from that provider at each Create call rather than at
 * construction. The manager is registered once as a singleton, while every factory is scoped.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import;
using SolveLix.Common;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle;

public static class CodeCruiserViewModelsDatabaseOracleDependencyExtensions
{
    /// <summary>
    /// Must run while the service collection is still being built, before the provider is created.
    /// Add appends rather than replaces, so calling this twice leaves duplicate descriptors, and
    /// resolving a single service then returns the last one registered.
    /// </summary>
    public static void AddCodeCruiserViewModelsDatabaseOracleDependencies( this IServiceCollection services )
    {
        // Register the factories: These cannot be done via interface alone, we have to create the proper factory
        services.Add( new ServiceDescriptor( typeof( IConnectionSettingsViewModelFactory<OracleConnectionSettingsViewModel> ), typeof( OracleConnectionSettingsViewModelFactory ), ServiceLifetime.Scoped ) );
        // The index, relation, object, field and platform factories follow the same pattern: a
        // scoped lifetime and an interface closed over the Oracle view model type, so each
        // platform's factory is found by its view model type.
        services.Add( new ServiceDescriptor( typeof( IDataObjectIndexSettingsViewModelFactory<OracleDataObjectIndexSettingsViewModel> ), typeof( OracleDataObjectIndexSettingsViewModelFactory ), ServiceLifetime.Scoped ) );
        services.Add( new ServiceDescriptor( typeof( IDataObjectRelationSettingsViewModelFactory<OracleDataObjectRelationSettingsViewModel> ), typeof( OracleDataObjectRelationSettingsViewModelFactory ), ServiceLifetime.Scoped ) );
        services.Add( new ServiceDescriptor( typeof( IDataObjectSettingsViewModelFactory<OracleDataObjectSettingsViewModel> ), typeof( OracleDataObjectSettingsViewModelFactory ), ServiceLifetime.Scoped ) );
        services.Add( new ServiceDescriptor( typeof( IFieldViewModelFactory<OracleFieldViewModel> ), typeof( OracleFieldViewModelFactory ), ServiceLifetime.Scoped ) );
        services.Add( new ServiceDescriptor( typeof( IDatabasePlatformSettingsViewModelFactory<OraclePlatformSettingsViewModel> ), typeof( OraclePlatformSettingsViewModelFactory ), ServiceLifetime.Scoped ) );

        // Register usercontrol factories
        services.Add( new ServiceDescriptor( typeof( IFactory<OracleSelectedObjectsOverviewViewModel> ), typeof( OracleSelectedObjectsOverviewViewModelFactory ), ServiceLifetime.Scoped ) );
        // The usercontrol factories use the plain IFactory<T> interface because their Create takes
        // no model argument.
        services.Add( new ServiceDescriptor( typeof( IFactory<OracleSelectedRelationsOverviewViewModel> ), typeof( OracleSelectedRelationsOverviewViewModelFactory ), ServiceLifetime.Scoped ) );

        // Register database view manager
        services.Add( new ServiceDescriptor( typeof( IDatabaseViewModelManager ), typeof( OracleViewModelManager ), ServiceLifetime.Singleton ) );
    }
}

#region Database Settings View Model Factories

/// <summary>
/// Builds the connection settings view model, and unlike the other settings factories it also
/// passes in the command factory and the windows service.
/// </summary>
internal sealed class OracleConnectionSettingsViewModelFactory : IConnectionSettingsViewModelFactory<OracleConnectionSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    /// <summary>
    /// Because the factory is registered as scoped, the provider injected here is the one for the
    /// scope it was resolved in.
    /// </summary>
    public OracleConnectionSettingsViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    /// <summary>
    /// This is an explicit interface implementation, so Create can be reached only through an
    /// IConnectionSettingsViewModelFactory&lt;OracleConnectionSettingsViewModel&gt; reference, not
    /// through the concrete class.
    /// </summary>
    OracleConnectionSettingsViewModel IConnectionSettingsViewModelFactory<OracleConnectionSettingsViewModel>.Create( IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager )
    {
        // GetRequiredService throws InvalidOperationException if ICommandFactory or
        // IWindowsService is not registered, so a missing registration fails here at creation
        // rather than at startup.
        return new OracleConnectionSettingsViewModel( model, databasePlatformManager, _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>() );
    }
}

internal sealed class OracleDataObjectIndexSettingsViewModelFactory : IDataObjectIndexSettingsViewModelFactory<OracleDataObjectIndexSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public OracleDataObjectIndexSettingsViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    /// <summary>
    /// Needs no extra services and hands the model straight to the view model constructor.
    /// </summary>
    OracleDataObjectIndexSettingsViewModel IDataObjectIndexSettingsViewModelFactory<OracleDataObjectIndexSettingsViewModel>.Create( IDatabaseDataObjectIndexSettings model )
    {
        return new OracleDataObjectIndexSettingsViewModel( model );
    }
}

internal sealed class OracleDataObjectRelationSettingsViewModelFactory : IDataObjectRelationSettingsViewModelFactory<OracleDataObjectRelationSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public OracleDataObjectRelationSettingsViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    OracleDataObjectRelationSettingsViewModel IDataObjectRelationSettingsViewModelFactory<OracleDataObjectRelationSettingsViewModel>.Create( IDatabaseDataObjectRelationSettings model )
    {
        return new OracleDataObjectRelationSettingsViewModel( model );
    }
}

internal sealed class OracleDataObjectSettingsViewModelFactory : IDataObjectSettingsViewModelFactory<OracleDataObjectSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public OracleDataObjectSettingsViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    OracleDataObjectSettingsViewModel IDataObjectSettingsViewModelFactory<OracleDataObjectSettingsViewModel>.Create( IDatabaseDataObjectSettings model )
    {
        return new OracleDataObjectSettingsViewModel( model );
    }
}

internal sealed class OracleFieldViewModelFactory : IFieldViewModelFactory<OracleFieldViewModel>
{
    private readonly IServiceProvider _provider;

    public OracleFieldViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    OracleFieldViewModel IFieldViewModelFactory<OracleFieldViewModel>.Create( IDatabaseFieldSettings model )
    {
        return new OracleFieldViewModel( model );
    }
}

/// <summary>
/// Builds the platform settings view model from the connection settings model, the same model type
/// the connection factory takes, but without the platform manager.
/// </summary>
internal sealed class OraclePlatformSettingsViewModelFactory : IDatabasePlatformSettingsViewModelFactory<OraclePlatformSettingsViewModel>
{
    private readonly IServiceProvider _provider;

    public OraclePlatformSettingsViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    OraclePlatformSettingsViewModel IDatabasePlatformSettingsViewModelFactory<OraclePlatformSettingsViewModel>.Create( IDatabaseConnectionSettings model )
    {
        return new OraclePlatformSettingsViewModel( model );
    }
}

#endregion

#region Usercontrol factories

internal sealed class OracleSelectedObjectsOverviewViewModelFactory : IFactory<OracleSelectedObjectsOverviewViewModel>
{
    private readonly IServiceProvider _provider;

    public OracleSelectedObjectsOverviewViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    OracleSelectedObjectsOverviewViewModel IFactory<OracleSelectedObjectsOverviewViewModel>.Create()
    {
        // Each call creates a new overview view model with a fresh lookup of the command factory,
        // windows service and dialog commands, and each lookup follows the lifetime that service
        // was registered with.
        return new OracleSelectedObjectsOverviewViewModel( _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>() );
    }
}

internal sealed class OracleSelectedRelationsOverviewViewModelFactory : IFactory<OracleSelectedRelationsOverviewViewModel>
{
    private readonly IServiceProvider _provider;

    public OracleSelectedRelationsOverviewViewModelFactory( IServiceProvider provider )
    {
        _provider = provider;
    }

    OracleSelectedRelationsOverviewViewModel IFactory<OracleSelectedRelationsOverviewViewModel>.Create()
    {
        // Built the same way as the objects overview, with the same three services in the same
        // order.
        return new OracleSelectedRelationsOverviewViewModel( _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>() );
    }
}

#endregion
