/*
 * Immutable record of one collected registration: the implementation type, the service types it
 * was exposed as, its lifetime and its parameters, with the types stored as runtime type handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.DI.Contracts;

namespace SolveLix.DI
{
	public sealed class ContainerRegistration : IContainerRegistration
	{
		internal ContainerRegistration(string name, Type instanceType, IReadOnlyCollection<Type> interfaces,
			ContainerRegistrationType type, Parameter[] parameters)
		{
			Name=name;
			Type=type;
			InstanceType=instanceType.TypeHandle;
			// Null parameters or interfaces become empty arrays, so readers never see null
			// collections.
			Parameters=parameters ?? new Parameter[0];
			Interfaces=interfaces==null||interfaces.Count==0?
				new RuntimeTypeHandle[0]:
				interfaces.Select(i => i.TypeHandle).ToArray();
		}

		public string Name { get; private set; }
		public RuntimeTypeHandle InstanceType { get; private set; }
		public IReadOnlyCollection<RuntimeTypeHandle> Interfaces { get; private set; }
		public ContainerRegistrationType Type { get; private set; }
		public IReadOnlyCollection<Parameter> Parameters { get; private set; }

		/// <summary>
		/// Example: a singleton of Foo named Cache prints "InstanceType: Foo, Type: Singleton,
		/// Name:Cache", while a null or empty name drops the last part.
		/// </summary>
		public override string ToString()=>$"InstanceType: {System.Type.GetTypeFromHandle(InstanceType).Name}, Type: {Type}{(string.IsNullOrEmpty(Name)?string.Empty:$", Name:{Name}")}";
	}
}
