/*
 * Builds a DataQuery from a descriptor. The primary data object and each property's owning object
 * are resolved by name through the caller's provider. Each property is then located by a search
 * that starts at the primary object and follows navigation properties. The descriptor's filter set
 * is created over the collected properties and stored as XML.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
	internal sealed class DataQueryFactory : IDataQueryFactory
	{
		readonly IDataQueryDescriptor _descriptor;

		public DataQueryFactory(IDataQueryDescriptor descriptor)
		{
			_descriptor = descriptor;
		}

		public DataQuery Create(Func<string, DataObject> dataObjectProvider)
		{
			var primaryDataObject = dataObjectProvider(_descriptor.DataObject);
			var dataQuery = new DataQuery { Name = _descriptor.Name, PrimaryEntity= primaryDataObject };
			foreach (var prop in _descriptor.Properties)
			{
				var dataObjectProperty = GetPathDataQueryProperty(dataQuery.PrimaryEntity, prop, dataObjectProvider);
				// A property unreachable from the primary object aborts the whole query with an
				// exception naming the field and its entity.
				if (dataObjectProperty == null)
					throw new Exception("The '" + prop.Name + "' field of the '" + prop.DataObject + "' entity was not found");
				dataQuery.Properties.Add(dataObjectProperty);
			}
			dataQuery.Filter = ((FilterSet)_descriptor.FilterSet?.Factory.Create(dataQuery.Properties)).ToXmlString();
			return dataQuery;
		}

		private static PathDataQueryProperty GetPathDataQueryProperty(DataObject dataObject, IDataObjectPropertyDescriptor property,
			Func<string, DataObject> dataObjectProvider, params NavigationDataObjectProperty[] navigationPath)
		{
			navigationPath = (navigationPath ?? new NavigationDataObjectProperty[0]);
			var propertyDataObject = dataObjectProvider(property.DataObject);
			// Objects are compared by reference. Only the plain properties of the owning object
			// are matched by name, and the path records the navigations taken to reach it.
			if (dataObject == propertyDataObject)
			{
				var p = dataObject.Properties.OfType<PlainDataObjectProperty>().FirstOrDefault(x => x.Name == property.Name);
				if (p == null)
					return null;

				return new PathDataQueryProperty(new DataObjectPropertyPath(p, navigationPath));
			}
			// Navigation properties that lead directly to the desired object are tried first,
			// the others are followed recursively until a result is found
			foreach (var np in dataObject.NavigationProperties.OrderByDescending(np => propertyDataObject == np.DataObject))
			{
				if (!navigationPath.Contains(np)) // avoid infinite recursion
				{
					// Example: with A→B→C, the search from A tries path [A.b] at B, then [A.b,
					// B.c] at C, where the plain property is matched.
					var result = GetPathDataQueryProperty(np.DataObject, property, dataObjectProvider, navigationPath.Union(new[] { np }).ToArray());
					if (result != null)
						return result;
				}
			}

			return null;
		}
	}
}
