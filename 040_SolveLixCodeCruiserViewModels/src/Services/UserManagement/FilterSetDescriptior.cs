/*
 * Describes a group of filter components joined by one logical operator. It keeps the components
 * in its own list and holds a FilterSetFactory bound to itself.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Services;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class FilterSetDescriptior : IFilterSetDescriptor
    {
        private readonly List<IFilterComponentDescriptor> _filters;


        /// <summary>
        /// Passes an empty array, so the set starts with no components.
        /// </summary>
        public FilterSetDescriptior(FilterCompositionLogicalOperator @operator)
            : this(@operator, new IFilterComponentDescriptor[0])
        {
        }


        public FilterSetDescriptior(FilterCompositionLogicalOperator @operator, IEnumerable<IFilterComponentDescriptor> filters)
        {
            Operator = @operator;
            // ToList copies the given sequence into a new list, so later changes to the caller's
            // source do not reach this set. A null sequence throws here.
            _filters = filters.ToList();
            Factory = new FilterSetFactory(this);
        }
        

        public FilterCompositionLogicalOperator Operator { get; }

        /// <summary>
        /// Returns the internal list itself, so components added or removed through this property
        /// change the set.
        /// </summary>
        public ICollection<IFilterComponentDescriptor> Filters => _filters;

        public IFilterComponentFactory Factory { get; }
    }
}
