/*
 * Describes one filter condition as a member name, a comparison operator and a value of any type.
 * It creates a FilterFactory bound to itself after those three values are set.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class FilterDescriptor : IFilterDescriptor
    {
        public FilterDescriptor(string member, FilterOperator @operator, object value)
        {
            Member = member;
            Operator = @operator;
            Value = value;
            Factory = new FilterFactory(this);
        }


        public string Member { get; }

        public FilterOperator Operator { get; }

        public object Value { get; }

        public IFilterComponentFactory Factory { get; }
    }
}
