/*
 * Lets filter code read the expression link behind a property definition.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter.PropertyDefinitions
{
    internal interface ILinkItemPropertyDefinition
    {
        ExpressionLink Link { get; }
    }
}
