/*
 * Describes a string-typed filter property for an enum link, with its nullability and the enum's
 * values sorted by name. The property name comes from the link's filter value and the display name
 * from its result.
 */
using System.Collections.Generic;
using System.Linq;

using Telerik.Windows.Controls.Data.DataFilter;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Types;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter.PropertyDefinitions
{
    internal class EnumLinkItemPropertyDefinition : ItemPropertyDefinition, ILinkItemPropertyDefinition
    {
        private readonly EnumDataType _dataType;

        public EnumLinkItemPropertyDefinition(TypedExpressionLink link, EnumDataType dataType, bool isNullable)
            : base(link.FilterValue, typeof(string), link.Result)
        {
            _dataType = dataType;
            Link = link;

            IsNullable = isNullable;
        }

        public TypedExpressionLink Link { get; private set; }

        public bool IsNullable { get; private set; }

        /// <summary>
        /// Sorted again on every enumeration, since the ordered query is not stored; callers that
        /// enumerate twice pay for two sorts.
        /// </summary>
        public IEnumerable<IEnumTypeValue> Values => _dataType.Enum.Values.OrderBy(v => v.Name);

        #region Explicit ILinkItemPropertyDefinition implementation

        /// <summary>
        /// Exposes the typed link through the interface as its base link type, so code that only
        /// needs the link can treat all definitions alike.
        /// </summary>
        ExpressionLink ILinkItemPropertyDefinition.Link => Link;
        #endregion
    }
}
