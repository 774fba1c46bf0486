/*
 * Describes a screen block by data source name, property and action descriptors and a filter set,
 * paired with a factory whose Create returns a BlockRegion.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenBlockDescriptor : IModelFactory<IScreenBlockFactory>
    {
        string DataSource { get; }
        IEnumerable<IScreenBlockPropertyDescriptor> Properties { get; }
        IEnumerable<IScreenBlockActionDescriptor> Actions { get; }
        IFilterSetDescriptor FilterSet { get; }
    }
}
