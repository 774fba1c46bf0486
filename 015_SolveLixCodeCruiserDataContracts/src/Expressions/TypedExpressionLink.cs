/*
 * Base for expression links that also carry a data type: subclasses supply the type key and
 * resolve its handle through a data type manager.
 */
using System;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public abstract class TypedExpressionLink : ExpressionLink, ITyped
    {
        public abstract Guid DataTypeKey { get; }

        protected TypedExpressionLink(string filterValue, string result)
         : base(filterValue, result)
        {

        }

        public abstract DataTypeHandle GetDataType(IDataTypeManager manager);

    }

}
