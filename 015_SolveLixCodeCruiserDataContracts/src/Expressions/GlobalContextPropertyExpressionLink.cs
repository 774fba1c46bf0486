/*
 * Typed expression link for a property of a global context. Its data type comes from the property,
 * and its result text can come from a supplied function instead of the stored string.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class GlobalContextPropertyExpressionLink : TypedExpressionLink
    {
        /// <summary>
        /// Optional; when null, Result always falls back to the constructor's result string.
        /// </summary>
        private readonly Func<IGlobalContext, IGlobalContextProperty, string> _getVarFunc;

        public GlobalContextPropertyExpressionLink(string filterValue, string result, IGlobalContext context, IGlobalContextProperty property,
            Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null) : base(filterValue, result)
        {
            _getVarFunc = getVarFunc;
            Context = context;
            Property = property;
        }

        /// <summary>
        /// The function runs on every read unless the base result has been overridden, so the text
        /// follows the current context and property rather than a value cached at construction.
        /// </summary>
        public override string Result => _getVarFunc != null && !ResultOverridden ? _getVarFunc(Context, Property) : base.Result;

        public IGlobalContext Context { get; private set; }
        public IGlobalContextProperty Property { get; private set; }

        public override Guid DataTypeKey => Property.DataTypeKey;

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            return Property.GetDataType(manager);
        }

        public override ExpressionLinkType Type => ExpressionLinkType.GlobalContextProperty;
    }
}
