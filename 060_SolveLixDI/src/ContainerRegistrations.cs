/*
 * Read-only wrapper over collected registrations, with a compact text dump.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.DI.Contracts;

namespace SolveLix.DI
{
	public sealed class ContainerRegistrations : IContainerRegistrations
	{
		internal ContainerRegistrations(IReadOnlyCollection<ContainerRegistration> items)
		{
			Items=items;
		}

		public IReadOnlyCollection<ContainerRegistration> Items { get; private set; }
		/// <summary>
		/// The explicit implementation can return the concrete list as is, because
		/// IReadOnlyCollection is covariant in its element type.
		/// </summary>
		IReadOnlyCollection<IContainerRegistration> IContainerRegistrations.Items { get => Items; }

		public string AsText(bool groupByType = true)
		{
			var builder = new StringBuilder();
			var enumerable = Items.OrderBy(r => r.Name);
			// Grouping replaces the name-only order with ordering by lifetime, then by name.
			if (groupByType) enumerable=Items.OrderBy(r => r.Type).ThenBy(r => r.Name);

			foreach (var registration in enumerable)
			{
				// Each entry ends with a comma and no space, so two entries read "Singleton:
				// Foo,Transient: Bar,"; names and interfaces are not printed.
				builder.AppendFormat("{0}: {1},", registration.Type, Type.GetTypeFromHandle(registration.InstanceType).Name);
			}

			return builder.ToString();
		}
	}
}
