/*
 * Describes a data query by data object, name, property descriptors and filter set, paired through
 * Factory with an IDataQueryFactory.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IDataQueryDescriptor : IModelFactory<IDataQueryFactory>
    {
        string DataObject { get; }
        string Name { get; }
        IEnumerable<IDataObjectPropertyDescriptor> Properties { get; }
        IFilterSetDescriptor FilterSet { get; }
    }
}
