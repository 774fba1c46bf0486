/*
 * Describes a data query by data object name, query name, the property descriptors it selects and
 * an optional filter set. It also builds its own DataQueryFactory bound to itself.
 */
using SolveLix.CodeCruiser.Services;
using SolveLix.CodeCruiser.ViewModels.Services.UserManagement.ModelFactory;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class DataQueryDescriptor : IDataQueryDescriptor
    {
        public DataQueryDescriptor(
            string dataObject,
            string name,
            IEnumerable<IDataObjectPropertyDescriptor> properties,
            IFilterSetDescriptor filterSet = null)
        {
            DataObject = dataObject;
            Name = name;
            Properties = properties;
            FilterSet = filterSet;
            // This is assigned last, so every other property is already set when the factory
            // receives this descriptor.
            Factory = new DataQueryFactory(this);
        }


        public string DataObject { get; }

        public string Name { get; }

        public IEnumerable<IDataObjectPropertyDescriptor> Properties { get; }

        public IFilterSetDescriptor FilterSet { get; }

        public IDataQueryFactory Factory { get; }
    }
}
