/*
 * Front end for registering types with an underlying container, shared by the classic, client and
 * server registrator interfaces. Every public overload funnels into a private Internal method,
 * which may record a ContainerRegistration and then calls the matching protected abstract hook
 * that a concrete subclass implements against its real container. Client PerSession and server
 * PerRequest reuse the hierarchical path. Only singleton, transient and hierarchical registrations
 * are recorded; instances, interface mappings and factories go straight to their hooks. Child
 * registrators come from the subclass through InternalCreateChild.
 */
using System;
using System.Collections.Generic;
using SolveLix.DI.Contracts;

namespace SolveLix.DI
{
	public abstract class ContainerRegistrator : IClassicContainerRegistrator, IClientContainerRegistrator, IServerContainerRegistrator, IContainerRegistrator
	{
		/// <summary>
		/// Allocated only when collection is on; it stays null otherwise, and GetRegistrations
		/// substitutes an empty list.
		/// </summary>
		private readonly List<ContainerRegistration> _registrations;

		/// <summary>
		/// The collection choice is fixed here for the object's lifetime, since
		/// CollectRegistrations has no setter.
		/// </summary>
		protected ContainerRegistrator(bool collectRegistrations=false)
		{
			CollectRegistrations=collectRegistrations;
			if(collectRegistrations)
			{
				_registrations=new List<ContainerRegistration>();
			}
		}

		/// <summary>
		/// Read by AddRegistration on every lifetime call; when true, GetRegistrations reflects all
		/// singleton, transient and hierarchical calls made so far.
		/// </summary>
		public bool CollectRegistrations { get; }

		/// <summary>
		/// Wraps the live list without copying it, so registrations made later also show up. With
		/// collection off it wraps an empty list.
		/// </summary>
		public IContainerRegistrations GetRegistrations()
		{
			return new ContainerRegistrations(_registrations ?? new List<ContainerRegistration>());
		}

		/// <summary>
		/// All three interface CreateChild methods return the result of this one hook, so a
		/// subclass supplies children once for every role.
		/// </summary>
		protected abstract ContainerRegistrator InternalCreateChild();
		public abstract IResolver ToResolver();

		/// <summary>
		/// The lifetime hooks receive a possibly null name, the caller's parameters and the service
		/// types; an empty interfaces array means no service types were given.
		/// </summary>
		protected abstract void Singleton<T>(string name, Parameter[] parameters, params Type[] interfaces);
		protected abstract void Transient<T>(string name, Parameter[] parameters, params Type[] interfaces);
		/// <summary>
		/// This hook also receives every PerSession and PerRequest call.
		/// </summary>
		protected abstract void Hierarchial<T>(string name, Parameter[] parameters, params Type[] interfaces);

		/// <summary>
		/// Hook behind MapInterface, binding service T1 to implementation T under an optional name.
		/// </summary>
		protected abstract void RegisterInterface<T1, T>(string name) where T:T1;

		protected abstract void RegisterFactory<T>();

		/// <summary>
		/// Hook behind Instance; it receives an already built object rather than a type.
		/// </summary>
		protected abstract void RegisterInstance<T>(string name, T obj);

		/// <summary>
		/// Instance registrations are passed through without being recorded, so they never appear
		/// in GetRegistrations.
		/// </summary>
		public void Instance<T>(T instance, string name=null)
		{
			InternalInstance(name, instance);
		}

		/// <summary>
		/// The overloads in each family differ only in how many service types they list. Each of
		/// typeof(T1) to typeof(T4) is passed on as an interface, and the where clause makes the
		/// compiler reject an implementation that does not derive from or implement them.
		/// </summary>
		public void Singleton<T>(params Parameter[] parameters)
		{
			InternalSingleton<T>(null, parameters);
		}

		/// <summary>
		/// Example: Singleton&lt;IFoo, Foo&gt;() reaches InternalSingleton&lt;Foo&gt;(null,
		/// parameters, typeof(IFoo)) and, with collection on, records Foo as Singleton with one
		/// interface.
		/// </summary>
		public void Singleton<T1, T>(params Parameter[] parameters) where T:T1
		{
			InternalSingleton<T>(null, parameters, typeof(T1));
		}

		public void Singleton<T1, T2, T>(params Parameter[] parameters) where T:T1, T2
		{
			InternalSingleton<T>(null, parameters, typeof(T1), typeof(T2));
		}

		public void Singleton<T1, T2, T3, T>(params Parameter[] parameters) where T:T1, T2, T3
		{
			InternalSingleton<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		public void Singleton<T1, T2, T3, T4, T>(params Parameter[] parameters) where T:T1, T2, T3, T4
		{
			InternalSingleton<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		/// <summary>
		/// Named variants forward the name unchanged; when no parameters are passed, the params
		/// array is empty rather than null.
		/// </summary>
		public void Singleton<T>(string name, params Parameter[] parameters)
		{
			InternalSingleton<T>(name, parameters);
		}

		public void Singleton<T1, T>(string name, params Parameter[] parameters) where T:T1
		{
			InternalSingleton<T>(name, parameters, typeof(T1));
		}

		public void Singleton<T1, T2, T>(string name, params Parameter[] parameters) where T:T1, T2
		{
			InternalSingleton<T>(name, parameters, typeof(T1), typeof(T2));
		}

		public void Singleton<T1, T2, T3, T>(string name, params Parameter[] parameters) where T:T1, T2, T3
		{
			InternalSingleton<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		public void Singleton<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T:T1, T2, T3, T4
		{
			InternalSingleton<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		/// <summary>
		/// Same shape as the Singleton family, recorded and forwarded as Transient.
		/// </summary>
		public void Transient<T>(params Parameter[] parameters)
		{
			InternalTransient<T>(null, parameters);
		}

		public void Transient<T1, T>(params Parameter[] parameters) where T:T1
		{
			InternalTransient<T>(null, parameters, typeof(T1));
		}

		public void Transient<T1, T2, T>(params Parameter[] parameters) where T:T1, T2
		{
			InternalTransient<T>(null, parameters, typeof(T1), typeof(T2));
		}

		public void Transient<T1, T2, T3, T>(params Parameter[] parameters) where T:T1, T2, T3
		{
			InternalTransient<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		public void Transient<T1, T2, T3, T4, T>(params Parameter[] parameters) where T:T1, T2, T3, T4
		{
			InternalTransient<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		public void Transient<T>(string name, params Parameter[] parameters)
		{
			InternalTransient<T>(name, parameters);
		}

		public void Transient<T1, T>(string name, params Parameter[] parameters) where T:T1
		{
			InternalTransient<T>(name, parameters, typeof(T1));
		}

		public void Transient<T1, T2, T>(string name, params Parameter[] parameters) where T:T1, T2
		{
			InternalTransient<T>(name, parameters, typeof(T1), typeof(T2));
		}

		public void Transient<T1, T2, T3, T>(string name, params Parameter[] parameters) where T:T1, T2, T3
		{
			InternalTransient<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		public void Transient<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T:T1, T2, T3, T4
		{
			InternalTransient<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		/// <summary>
		/// Not recorded even with collection on; it only reaches RegisterInterface.
		/// </summary>
		public void MapInterface<T1, T>(string name=null) where T:T1
		{
			InternalMapInterface<T1, T>(name);
		}

		/// <summary>
		/// Also not recorded; a factory for T carries no name, parameters or interfaces.
		/// </summary>
		public void Factory<T>()
		{
			InternalFactory<T>();
		}

		/// <summary>
		/// Public hierarchical family; the client and server lifetimes below end in the same
		/// InternalHierarchial call.
		/// </summary>
		public void Hierarchial<T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters);
		}

		public void Hierarchial<T1, T>(params Parameter[] parameters) where T:T1
		{
			InternalHierarchial<T>(null, parameters, typeof(T1));
		}

		public void Hierarchial<T1, T2, T>(params Parameter[] parameters) where T:T1, T2
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2));
		}

		public void Hierarchial<T1, T2, T3, T>(params Parameter[] parameters) where T:T1, T2, T3
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		public void Hierarchial<T1, T2, T3, T4, T>(params Parameter[] parameters) where T:T1, T2, T3, T4
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		public void Hierarchial<T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters);
		}

		public void Hierarchial<T1, T>(string name, params Parameter[] parameters) where T:T1
		{
			InternalHierarchial<T>(name, parameters, typeof(T1));
		}

		public void Hierarchial<T1, T2, T>(string name, params Parameter[] parameters) where T:T1, T2
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2));
		}

		public void Hierarchial<T1, T2, T3, T>(string name, params Parameter[] parameters) where T:T1, T2, T3
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		public void Hierarchial<T1, T2, T3, T4, T>(string name, params Parameter[] parameters) where T:T1, T2, T3, T4
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		/// <summary>
		/// PerSession is the client-side name for the hierarchical lifetime. Because it is
		/// implemented explicitly, it is reachable only through IClientContainerRegistrator.
		/// </summary>
		void IClientContainerRegistrator.PerSession<T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters);
		}

		void IClientContainerRegistrator.PerSession<T1, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1));
		}

		void IClientContainerRegistrator.PerSession<T1, T2, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2));
		}

		void IClientContainerRegistrator.PerSession<T1, T2, T3, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		void IClientContainerRegistrator.PerSession<T1, T2, T3, T4, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		void IClientContainerRegistrator.PerSession<T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters);
		}

		void IClientContainerRegistrator.PerSession<T1, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1));
		}

		void IClientContainerRegistrator.PerSession<T1, T2, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2));
		}

		void IClientContainerRegistrator.PerSession<T1, T2, T3, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		void IClientContainerRegistrator.PerSession<T1, T2, T3, T4, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		/// <summary>
		/// Each role's CreateChild returns the same subclass-built registrator, which implements
		/// all roles, so the conversion to each return type is implicit.
		/// </summary>
		IClientContainerRegistrator IClientContainerRegistrator.CreateChild() { return InternalCreateChild(); }
		IServerContainerRegistrator IServerContainerRegistrator.CreateChild() { return InternalCreateChild(); }
		IClassicContainerRegistrator IClassicContainerRegistrator.CreateChild() { return InternalCreateChild(); }

		/// <summary>
		/// PerRequest is the server-side name for the hierarchical lifetime and is recorded as
		/// Hierarchial.
		/// </summary>
		void IServerContainerRegistrator.PerRequest<T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters);
		}

		void IServerContainerRegistrator.PerRequest<T1, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1));
		}

		void IServerContainerRegistrator.PerRequest<T1, T2, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2));
		}

		void IServerContainerRegistrator.PerRequest<T1, T2, T3, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		void IServerContainerRegistrator.PerRequest<T1, T2, T3, T4, T>(params Parameter[] parameters)
		{
			InternalHierarchial<T>(null, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}

		void IServerContainerRegistrator.PerRequest<T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters);
		}

		void IServerContainerRegistrator.PerRequest<T1, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1));
		}

		void IServerContainerRegistrator.PerRequest<T1, T2, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2));
		}

		void IServerContainerRegistrator.PerRequest<T1, T2, T3, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3));
		}

		void IServerContainerRegistrator.PerRequest<T1, T2, T3, T4, T>(string name, params Parameter[] parameters)
		{
			InternalHierarchial<T>(name, parameters, typeof(T1), typeof(T2), typeof(T3), typeof(T4));
		}


		#region RegistrationCollector

		/// <summary>
		/// _registrations is non-null whenever CollectRegistrations is true, because the
		/// constructor sets both together, so no null check is needed here.
		/// </summary>
		private void AddRegistration<T>(string name, Parameter[] parameters, Type[] interfaces, ContainerRegistrationType containerRegistrationType)
		{
			if (CollectRegistrations)
				_registrations.Add(new ContainerRegistration(name, typeof(T), interfaces, containerRegistrationType, parameters));
		}
		#endregion

		private void InternalInstance<T>(string name, T obj)
		{
			RegisterInstance(name, obj);
		}

		/// <summary>
		/// Records before calling the hook, so if the subclass throws, the collected list still
		/// holds the registration.
		/// </summary>
		private void InternalSingleton<T>(string name, Parameter[] parameters, params Type[] interfaces)
		{
			AddRegistration<T>(name, parameters, interfaces, ContainerRegistrationType.Singleton);
			Singleton<T>(name, parameters, interfaces);
		}

		/// <summary>
		/// Same record-then-forward order as InternalSingleton.
		/// </summary>
		private void InternalTransient<T>(string name, Parameter[] parameters, params Type[] interfaces)
		{
			AddRegistration<T>(name, parameters, interfaces, ContainerRegistrationType.Transient);
			Transient<T>(name, parameters, interfaces);
		}

		private void InternalHierarchial<T>(string name, Parameter[] parameters, params Type[] interfaces)
		{
			// Session and request scopes are both recorded as Hierarchial, so a listing
			// can't tell them apart.
			AddRegistration<T>(name, parameters, interfaces, ContainerRegistrationType.Hierarchial);
			// The hook receives exactly the name, parameters and interfaces that were just
			// recorded.
			Hierarchial<T>(name, parameters, interfaces);
		}

		private void InternalMapInterface<T1, T>(string name) where T : T1
		{
			RegisterInterface<T1, T>(name);
		}

		private void InternalFactory<T>()
		{
			RegisterFactory<T>();
		}
	}
}
