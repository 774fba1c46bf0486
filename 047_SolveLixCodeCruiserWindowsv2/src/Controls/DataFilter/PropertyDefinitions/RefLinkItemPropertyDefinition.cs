/*
 * Describes a string filter property for a reference link, holding the link and the array of links
 * that may be chosen as values.
 */
using Telerik.Windows.Controls.Data.DataFilter;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter.PropertyDefinitions
{
    internal class RefLinkItemPropertyDefinition : ItemPropertyDefinition, ILinkItemPropertyDefinition
    {
        /// <summary>
        /// Unlike the other definitions, both the filter value and the result pass through
        /// ExpressionContext.MakeLink before reaching the base constructor.
        /// </summary>
        public RefLinkItemPropertyDefinition(TypedExpressionLink link, TypedExpressionLink[] values)
            : base(ExpressionContext.MakeLink(link.FilterValue), typeof(string), ExpressionContext.MakeLink(link.Result))
        {
            Link = link;
            Values = values;
        }

        public TypedExpressionLink Link { get; private set; }


        ExpressionLink ILinkItemPropertyDefinition.Link => Link;


        /// <summary>
        /// Stored as the caller's array, not a copy.
        /// </summary>
        public TypedExpressionLink[] Values { get; private set; }
    }
}
