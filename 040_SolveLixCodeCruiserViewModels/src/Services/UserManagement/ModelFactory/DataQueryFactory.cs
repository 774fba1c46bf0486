/*
 * Builds a runtime data query from a declarative query descriptor. Create resolves the primary
 * data object by name through the supplied provider. It turns each property descriptor into a path
 * from that object, found by a depth-first walk over navigation properties, and then builds the
 * filter from the resolved properties. Objects are matched by reference, so the provider must
 * return the same instance for the same name.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement.ModelFactory
{
    using Data = SolveLix.CodeCruiser.Data;

    /// <summary>
    /// Represents a data queries factory.
    /// </summary>
    internal sealed class DataQueryFactory : IDataQueryFactory
    {
        #region Данные и конструкторы

        private readonly IDataQueryDescriptor _descriptor;

        /// <summary>
        ///     Initialize a new instance of <see cref="DataQueryFactory" /> class.
        /// </summary>
        /// <param name="descriptor"> Query descriptor. </param>
        public DataQueryFactory(IDataQueryDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        #endregion

        #region IDataQuerysFactory

        /// <summary>
        ///     Creates a new query.
        /// </summary>
        /// <param name="dataObjectProvider"> The data object provider. </param>
        /// <returns> New query. </returns>
        public Data.DataQueries.DataQuery Create(Func<string, Data.Contracts.DataObjects.IDataObject> dataObjectProvider)
        {
            var dataObject = dataObjectProvider(_descriptor.DataObject);
            var dataQuery = new Data.DataQueries.DataQuery
            {
                Name = _descriptor.Name,
                PrimaryEntity = dataObject
            };
            foreach (var property in _descriptor.Properties)
            {
                var dataQueryProperty = GetPathDataQueryProperty(dataQuery.PrimaryEntity, property, dataObjectProvider);
                if (dataQueryProperty is null)
                {
                    // One unreachable property aborts the whole query build.
                    throw new Exception($"The '{property.Name}' field of the '{property.DataObject}' entity was not found");
                }

                dataQuery.Properties.Add(dataQueryProperty);
            }

            // The filter factory needs the resolved properties, so it runs after the loop; its
            // result is stored as XML text.
            dataQuery.Filter = ((FilterSet)_descriptor.FilterSet?.Factory.Create(dataQuery.Properties)).ToXmlString();

            return dataQuery;
        }

        /// <summary>
        /// Returns a path ending at the named plain property, or null if no route reaches its data
        /// object; navigationPath holds the navigations taken so far from the primary entity.
        /// </summary>
        private static Data.DataQueries.PathDataQueryProperty? GetPathDataQueryProperty(Data.Contracts.DataObjects.IDataObject dataObject, IDataObjectPropertyDescriptor property, Func<string, Data.Contracts.DataObjects.IDataObject> dataObjectProvider, Data.Contracts.DataObjects.INavigationDataObjectProperty[]? navigationPath = null)
        {
            navigationPath ??= Array.Empty<Data.Contracts.DataObjects.INavigationDataObjectProperty>();
            var propertyDataObject = dataObjectProvider(property.DataObject);
            // Once the current object is the property's own object, a missing property name yields
            // null here without trying any navigation.
            if (ReferenceEquals(dataObject, propertyDataObject))
            {
                var p = dataObject.Properties.OfType<Data.Contracts.DataObjects.IPlainDataObjectProperty>().FirstOrDefault(x => x.Name == property.Name);
                if (p is null)
                {
                    return null;
                }

                return new Data.DataQueries.PathDataQueryProperty(new Data.DataObjects.DataObjectPropertyPath(p, navigationPath));
            }

            if (dataObject is Data.Contracts.DataObjects.IDataObjectDatabaseMapped dataObjectDatabaseMapped)
            {
                // Descending order on a boolean tries navigations that lead straight to the target
                // object first. Example: for SysRole.Name from SysRolePermission, a navigation to
                // SysRole is tried first, giving a path of that one navigation.
                foreach (var navigationProperty in dataObjectDatabaseMapped.GetNavigationProperties().OrderByDescending(np => ReferenceEquals(propertyDataObject, np.DataObject)))
                {
                    // Skipping navigations already on the path keeps the walk from looping.
                    if (!navigationPath.Contains(navigationProperty))
                    {
                        // The first branch that succeeds wins, which is not necessarily the
                        // shortest path.
                        var dataQueryProperty = GetPathDataQueryProperty(navigationProperty.DataObject, property, dataObjectProvider, navigationPath.Union(new[] { navigationProperty }).ToArray());
                        if (dataQueryProperty is not null)
                        {
                            return dataQueryProperty;
                        }
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
