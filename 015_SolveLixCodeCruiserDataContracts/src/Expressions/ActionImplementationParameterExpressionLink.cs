/*
 * Wraps an action implementation parameter as a typed expression link. The filter value and result
 * go to the base link, and both the data type key and the resolved data type are read from the
 * wrapped parameter.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class ActionImplementationParameterExpressionLink : TypedExpressionLink
    {
        public ActionImplementationParameterExpressionLink(string filterValue, string result, IActionImplementationParameter parameter)
            : base(filterValue, result)
        {
            Parameter = parameter;
        }

        public IActionImplementationParameter Parameter { get; }

        /// <summary>
        /// Read from the parameter on every access, so a link built with a null parameter throws
        /// here rather than in the constructor.
        /// </summary>
        public override Guid DataTypeKey => Parameter.DataTypeKey;

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            return Parameter.GetDataType(manager);
        }

        public override ExpressionLinkType Type => ExpressionLinkType.Parameter;
    }
}
