/*
 * A filter link for a screen parameter. The link result text comes from Links.ResolveResult on the
 * parameter, prefix and name handler. Data type key and handle are taken from the parameter, and
 * the link reports itself as a Parameter link.
 */
using SolveLix.DatatypeSystem.Contracts;
using System;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class ScreenParameterExpressionLink : TypedExpressionLink
    {
        public ScreenParameterExpressionLink(string filterValue, string prefix, IScreenParameter parameter, INameHandler nameHandler)
            : base(filterValue, Links.ResolveResult(parameter, prefix, nameHandler))
        {
            Parameter = parameter;
        }

        public IScreenParameter Parameter { get;private set; }

        public override Guid DataTypeKey => Parameter.DataTypeKey;
        /// <summary>
        /// Resolution is left entirely to the parameter.
        /// </summary>
        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            return Parameter.GetDataType(manager);
        }

        public override ExpressionLinkType Type => ExpressionLinkType.Parameter;
    }
}
