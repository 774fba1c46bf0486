/*
 * Links an expression to an action implementation parameter, and answers data type questions by
 * forwarding them to that parameter.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public sealed class ActionImplementationParameterExpressionLink : TypedExpressionLink
	{
		public ActionImplementationParameterExpressionLink(string filterValue, string result, IActionImplementationParameter parameter)
			: base(filterValue, result)
		{
			Parameter = parameter;
		}

		/// <summary>
		/// The data type key, the type handle and the value of Type all come from this parameter,
		/// so it must be set for those members to be read.
		/// </summary>
		public IActionImplementationParameter Parameter { get; private set; }

		public override Guid DataTypeKey
		{
			get
			{
				return Parameter.DataTypeKey;
			}
		}

		public override DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			return Parameter.GetDataType(manager);
		}

		public override ExpressionLinkType Type { get { return ExpressionLinkType.Parameter; } }
	}
}
