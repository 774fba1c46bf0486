/*
 * Declares the container's registration and resolution contracts. IContainerRegistrator carries
 * the shared methods (Instance, Singleton, Transient, MapInterface, Factory) and ToResolver, which
 * yields an IResolver. IClassicContainerRegistrator, IClientContainerRegistrator and
 * IServerContainerRegistrator each add one more family (Hierarchial, PerSession, PerRequest) and a
 * CreateChild that returns their own type. IResolver extends the disposable IScope with
 * BeginScope, and IScope resolves by System.Type. GetRegistrations exposes registrations as
 * records with a name, interface handles, a lifetime kind and parameters.
 */
namespace SolveLix.DI.Contracts
{
    /// <summary>
    /// The lifetime kind reported by IContainerRegistration.Type; None is the first member, so it
    /// is the value 0 and default(ContainerRegistrationType).
    /// </summary>
    public enum ContainerRegistrationType
    {
        None,
        Singleton,
        Hierarchial,
        Transient
    }

    /// <summary>
    /// Adds the Hierarchial family, whose overloads have the same shape as Singleton and Transient:
    /// an unnamed and a named form for zero to four extra service types.
    /// </summary>
    public interface IClassicContainerRegistrator : IContainerRegistrator
    {
        void Hierarchial<T>(params Parameter[] parameters);
        void Hierarchial<T1, T>(params Parameter[] parameters) where T : T1;
        void Hierarchial<T1, T2, T>(params Parameter[] parameters) where T : T1, T2;
        void Hierarchial<T1, T2, T3, T>(params Parameter[] parameters) where T : T1, T2, T3;
        void Hierarchial<T1, T2, T3, T4, T>(params Parameter[] parameters) where T : T1, T2, T3, T4;
        void Hierarchial<T>(string name, params Parameter[] parameters);
        void Hierarchial<T1, T>(string name, params Parameter[] parameters) where T : T1;
        void Hierarchial<T1, T2, T>(string name, params Parameter[] parameters) where T : T1, T2;
        void Hierarchial<T1, T2, T3, T>(string name, params Parameter[] parameters) where T : T1, T2, T3;
        void Hierarchial<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T : T1, T2, T3, T4;
        /// <summary>
        /// Returns IClassicContainerRegistrator rather than the base interface, so a child
        /// registrator still offers Hierarchial.
        /// </summary>
        IClassicContainerRegistrator CreateChild();
    }

    /// <summary>
    /// Adds the PerSession family with the same overload shape as the other lifetime methods.
    /// </summary>
    public interface IClientContainerRegistrator : IContainerRegistrator
    {
        void PerSession<T>(params Parameter[] parameters);
        void PerSession<T1, T>(params Parameter[] parameters) where T : T1;
        void PerSession<T1, T2, T>(params Parameter[] parameters) where T : T1, T2;
        void PerSession<T1, T2, T3, T>(params Parameter[] parameters) where T : T1, T2, T3;
        void PerSession<T1, T2, T3, T4, T>(params Parameter[] parameters) where T : T1, T2, T3, T4;
        void PerSession<T>(string name, params Parameter[] parameters);
        void PerSession<T1, T>(string name, params Parameter[] parameters) where T : T1;
        void PerSession<T1, T2, T>(string name, params Parameter[] parameters) where T : T1, T2;
        void PerSession<T1, T2, T3, T>(string name, params Parameter[] parameters) where T : T1, T2, T3;
        void PerSession<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T : T1, T2, T3, T4;
        /// <summary>
        /// Typed as IClientContainerRegistrator, so a child keeps PerSession.
        /// </summary>
        IClientContainerRegistrator CreateChild();
    }

    public interface IContainerRegistration
    {
        string Name { get; }
        /// <summary>
        /// Service types are held as RuntimeTypeHandle values; Type.GetTypeFromHandle turns one
        /// back into a System.Type.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<System.RuntimeTypeHandle> Interfaces { get; }
        ContainerRegistrationType Type { get; }
        System.Collections.Generic.IReadOnlyCollection<Parameter> Parameters { get; }
    }

    public interface IContainerRegistrations
    {
        System.Collections.Generic.IReadOnlyCollection<IContainerRegistration> Items { get; }
        /// <summary>
        /// groupByType is true when the argument is omitted.
        /// </summary>
        string AsText(bool groupByType = true);
    }

    public interface IContainerRegistrator
    {
        bool CollectRegistrations { get; }
        IContainerRegistrations GetRegistrations();
        /// <summary>
        /// The instance is supplied by the caller instead of being built from a type; name is
        /// optional and defaults to null.
        /// </summary>
        void Instance<T>(T instance, string name = null);
        void Singleton<T>(params Parameter[] parameters);
        /// <summary>
        /// In every T1..T4 overload, T is the implementation and each Tn is a type it must
        /// implement, so one registration exposes T under up to four types. For example,
        /// Singleton&lt;IA, IB, C&gt;() compiles only if C implements both IA and IB.
        /// </summary>
        void Singleton<T1, T>(params Parameter[] parameters) where T : T1;
        void Singleton<T1, T2, T>(params Parameter[] parameters) where T : T1, T2;
        void Singleton<T1, T2, T3, T>(params Parameter[] parameters) where T : T1, T2, T3;
        void Singleton<T1, T2, T3, T4, T>(params Parameter[] parameters) where T : T1, T2, T3, T4;
        void Singleton<T>(string name, params Parameter[] parameters);
        void Singleton<T1, T>(string name, params Parameter[] parameters) where T : T1;
        void Singleton<T1, T2, T>(string name, params Parameter[] parameters) where T : T1, T2;
        void Singleton<T1, T2, T3, T>(string name, params Parameter[] parameters) where T : T1, T2, T3;
        void Singleton<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T : T1, T2, T3, T4;
        void Transient<T>(params Parameter[] parameters);
        void Transient<T1, T>(params Parameter[] parameters) where T : T1;
        void Transient<T1, T2, T>(params Parameter[] parameters) where T : T1, T2;
        void Transient<T1, T2, T3, T>(params Parameter[] parameters) where T : T1, T2, T3;
        void Transient<T1, T2, T3, T4, T>(params Parameter[] parameters) where T : T1, T2, T3, T4;
        void Transient<T>(string name, params Parameter[] parameters);
        void Transient<T1, T>(string name, params Parameter[] parameters) where T : T1;
        void Transient<T1, T2, T>(string name, params Parameter[] parameters) where T : T1, T2;
        void Transient<T1, T2, T3, T>(string name, params Parameter[] parameters) where T : T1, T2, T3;
        void Transient<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T : T1, T2, T3, T4;
        /// <summary>
        /// Maps T1 to T under the same T : T1 constraint.
        /// </summary>
        void MapInterface<T1, T>(string name = null) where T : T1;
        void Factory<T>();
        /// <summary>
        /// Converts the registrator into an IResolver, the root IScope from which BeginScope opens
        /// further scopes.
        /// </summary>
        IResolver ToResolver();
    }

    public interface IManagedExtensionRegistrator
    {
        /// <summary>
        /// Receives the registrator to register into, so an extension adds its entries through the
        /// same contract as other code.
        /// </summary>
        void Singleton(IContainerRegistrator registrator);
    }

    public interface IResolver : IScope
    {
        /// <summary>
        /// The returned IScope is IDisposable, so each scope a caller begins is theirs to dispose.
        /// </summary>
        IScope BeginScope();
    }

    public interface IScope : System.IDisposable
    {
        /// <summary>
        /// Checks by System.Type alone, with no name argument, unlike the named Resolve overload.
        /// </summary>
        bool IsRegistered(System.Type type);
        object Resolve(System.Type type, params Parameter[] parameters);
        /// <summary>
        /// Parameters are Parameter objects, each computed from a scope when its GetValue is
        /// called.
        /// </summary>
        object Resolve(System.Type type, string name, params Parameter[] parameters);
        /// <summary>
        /// Returns untyped objects; the generic ResolveAll&lt;T&gt; extension casts them to T.
        /// </summary>
        System.Collections.Generic.IEnumerable<object> ResolveAll(System.Type type);
    }

    public interface IServerContainerRegistrator : IContainerRegistrator
    {
        /// <summary>
        /// Adds the PerRequest family with the same overload shape as the other lifetime methods.
        /// </summary>
        void PerRequest<T>(params Parameter[] parameters);
        void PerRequest<T1, T>(params Parameter[] parameters) where T : T1;
        void PerRequest<T1, T2, T>(params Parameter[] parameters) where T : T1, T2;
        void PerRequest<T1, T2, T3, T>(params Parameter[] parameters) where T : T1, T2, T3;
        void PerRequest<T1, T2, T3, T4, T>(params Parameter[] parameters) where T : T1, T2, T3, T4;
        void PerRequest<T>(string name, params Parameter[] parameters);
        void PerRequest<T1, T>(string name, params Parameter[] parameters) where T : T1;
        void PerRequest<T1, T2, T>(string name, params Parameter[] parameters) where T : T1, T2;
        void PerRequest<T1, T2, T3, T>(string name, params Parameter[] parameters) where T : T1, T2, T3;
        void PerRequest<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T : T1, T2, T3, T4;
        /// <summary>
        /// Typed as IServerContainerRegistrator, so a child keeps PerRequest.
        /// </summary>
        IServerContainerRegistrator CreateChild();
    }
}
