/*
 * Describes a filter property for a typed link whose value type is given by the caller, not fixed
 * to string. The typed link is also exposed through the interface as its base link type.
 */
using System;

using Telerik.Windows.Controls.Data.DataFilter;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter.PropertyDefinitions
{
    class TypedLinkItemPropertyDefinition : ItemPropertyDefinition, ILinkItemPropertyDefinition
    {
        /// <summary>
        /// The CLR type decides the value type the base definition reports.
        /// </summary>
        public TypedLinkItemPropertyDefinition(TypedExpressionLink link, Type clrType)
            : base(link.FilterValue, clrType, link.Result)
        {
            Link = link;
        }

        public TypedExpressionLink Link { get; private set; }

        #region Explicit ILinkItemPropertyDefinition implementation

        ExpressionLink ILinkItemPropertyDefinition.Link
        {
            get
            {
                return Link;
            }
        }
        
        #endregion
    }
}
