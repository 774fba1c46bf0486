/*
 * Describes a single filter as a member name, a FilterOperator and an untyped object value, paired
 * with a factory returning FilterComponent.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IFilterDescriptor : IFilterComponentDescriptor, IModelFactory<IFilterComponentFactory>
    {
        string Member { get; }
        FilterOperator Operator { get; }
        object Value { get; }
    }
}
