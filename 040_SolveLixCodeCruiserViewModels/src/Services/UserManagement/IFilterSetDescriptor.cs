/*
 * Describes filters joined by one logical operator; because IFilterDescriptor and
 * IFilterSetDescriptor both implement IFilterComponentDescriptor, the mutable Filters collection
 * can hold single filters or nested sets.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IFilterSetDescriptor : IFilterComponentDescriptor, IModelFactory<IFilterComponentFactory>
    {
        FilterCompositionLogicalOperator Operator { get; }
        ICollection<IFilterComponentDescriptor> Filters { get; }
    }
}
