/*
 * Typed expression link backed by a field member, which supplies the data type key and resolves
 * the data type.
 */
using System;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class FieldExpressionLink : TypedExpressionLink
    {
        public FieldExpressionLink(string filterValue, string result, IUniqueTypedMember field) : base(filterValue, result)
        {
            Field = field;
        }

        public IUniqueTypedMember Field { get; private set; }

        public override Guid DataTypeKey => Field.DataTypeKey;
        public override ExpressionLinkType Type => ExpressionLinkType.Field;

        /// <summary>
        /// Only code in this assembly can set it, and it defaults to false.
        /// </summary>
        public bool FromOrigin { get; internal set; }

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            return Field.GetDataType(manager);
        }

        public override string ToString()
        {
            // Formats as "filter, Result:result".
            return $"{FilterValue}, Result:{Result}";
        }
    }
}
