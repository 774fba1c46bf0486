/*
 * Links an expression to a screen parameter. It builds the result text from a prefix and the
 * handled parameter name, and takes its data type from the parameter.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public sealed class ScreenParameterExpressionLink : TypedExpressionLink
	{
		/// <summary>
		/// The result is fixed at construction. For example, with prefix "p." and HandleName
		/// returning "Count", the result is "p.Count".
		/// </summary>
		public ScreenParameterExpressionLink(string filterValue, string prefix, IScreenParameter parameter, INameHandler nameHandler)
			: base(filterValue, prefix + nameHandler.HandleName(parameter.Name))
		{
			Parameter = parameter;
		}

		public IScreenParameter Parameter { get; private set; }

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
