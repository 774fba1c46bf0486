/*
 * Expression link with a data type; subclasses supply its key and resolve its handle through a
 * given manager.
 */
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
    public abstract class TypedExpressionLink : ExpressionLink, ITyped
    {
        public abstract Guid DataTypeKey { get; }

        /// <summary>
        /// Passes both strings unchanged to the base link.
        /// </summary>
        protected TypedExpressionLink(string filterValue, string result)
            : base(filterValue, result)
        {
        }

        public abstract DataTypeHandle GetDataType(IDataTypeManager manager);
    }
}
