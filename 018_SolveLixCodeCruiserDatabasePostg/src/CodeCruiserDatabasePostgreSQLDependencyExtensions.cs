/*
 * Supplies the PostgreSQL implementation of the origin database contract and registers it with the
 * dependency injection container, then declares a set of marker attributes and a lifetime enum
 * under a separate namespace. The manager reports the platform value held by the PostgreSQL
 * platform manager. It reads its origin solution and initialization script from embedded
 * resources, using a fresh extractor on each call. Registration has to run before the container is
 * built for IOriginDatabaseManager to resolve to this class. The attributes hold only their
 * constructor arguments and settable options.
 */
using System;
using System.IO;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Database.PostgreSQL
{
    /// <summary>
    /// Holds no fields, so the single instance made by the singleton registration keeps no state
    /// between callers.
    /// </summary>
    public sealed class PostgreSQLOriginDatabaseManager : IOriginDatabaseManager
    {
        /// <summary>
        /// Creates a new extractor on every call instead of caching one, so the two resource reads
        /// below never share an extractor.
        /// </summary>
        private static ResourceFileExtractor GetResourceFileExtractor()
        {
            return new ResourceFileExtractor(@".");
        }

        /// <summary>
        /// Delegates to the static value, so this manager always reports the same platform as the
        /// PostgreSQL platform manager.
        /// </summary>
        public DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

        public Stream GetOriginSolutionStream()
        {
            // Reads the origin solution resource as a stream, while the initialization script
            // below is read as text.
            return GetResourceFileExtractor().ReadFileFromResToStream("PostgreSQL_Origin.ccsx", true);
        }

        public string GetInitializationScript()
        {
            // The interpolated string has no placeholders, so the resource name is a fixed
            // constant.
            return GetResourceFileExtractor().ReadFileFromRes(@$"PostgreSQL_CCSystemInitialization.sql");
        }
    }

    public static class CodeCruiserDatabasePostgreSQLDependencyExtensions
    {
        public static void AddCodeCruiserDatabasePostgreSQLDependencies(this IServiceCollection services)
        {
            // Singleton lifetime gives one instance per container; calling this twice adds a
            // second descriptor, and resolving a single service then returns the last one
            // registered.
            services.Add(new ServiceDescriptor(typeof(IOriginDatabaseManager)
                , typeof(PostgreSQLOriginDatabaseManager)
                , ServiceLifetime.Singleton));
        }
    }
}

namespace VelveLia.Extensions.DependencyInjection
{
    using System;


    /// <summary>
    /// Allowed only on classes; the lifetime defaults to scoped when no argument is given.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime {get;}
        
        public bool SkipGenerateInterface {get;set;}
    }

    /// <summary>
    /// AllowMultiple lets one class carry several contract attributes, one per interface type.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts as true, while AllowNotSupportedMethods stays false unless
            // set.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition {get;}
        
        public bool CastParameters {get;set;}

        public bool AllowNotSupportedMethods { get; set; }
    }

    [AttributeUsageAttribute(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {

        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {

        public ResolveFactoryParameterAttribute()
        {
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {

        public ResolveFactoryServiceAttribute()
        {
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {

        }
    }

    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {

        }
    }


    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime {get;}
        
        /// <summary>
        /// Stays null unless set in the attribute usage.
        /// </summary>
        public string CustomFactoryMethodName {get;set;}
    }


    /// <summary>
    /// Inherited is false, so reflection lookups that include inherited attributes do not find this
    /// on derived classes.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime {get;}
    }


    [AttributeUsageAttribute(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.DependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get; }
    }

    /// <summary>
    /// The members start at 1, so the default value 0 matches neither of them.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
