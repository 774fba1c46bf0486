/*
 * Describes a plain string filter property for an untyped expression link, named by its filter
 * value and displayed by its result.
 */
using Telerik.Windows.Controls.Data.DataFilter;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter.PropertyDefinitions
{
    internal class LinkItemPropertyDefinition : ItemPropertyDefinition, ILinkItemPropertyDefinition
    {
        public LinkItemPropertyDefinition(ExpressionLink link)
            :base(link.FilterValue, typeof(string), link.Result)
        {
            Link = link;
        }

        public ExpressionLink Link { get; private set; }
    }
}
