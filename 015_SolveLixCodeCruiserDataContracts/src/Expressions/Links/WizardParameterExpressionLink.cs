/*
 * Links an expression to a wizard parameter. The result text is the prefix plus the parameter name
 * as rewritten by the name handler. The data type key and data type come from the parameter, and
 * the link type is always Parameter.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public sealed class WizardParameterExpressionLink : TypedExpressionLink
	{
		/// <summary>
		/// Both parameter and nameHandler are dereferenced in the base call, before the body runs.
		/// </summary>
		public WizardParameterExpressionLink(string filterValue, string prefix, IWizardParameter parameter, INameHandler nameHandler)
			: base(filterValue, prefix + nameHandler.HandleName(parameter.Name))
		{
			Parameter = parameter;
		}

		public IWizardParameter Parameter { get; private set; }

		public override Guid DataTypeKey
		{
			get { return Parameter.DataTypeKey; }
		}

		public override DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			return Parameter.GetDataType(manager);
		}

		public override ExpressionLinkType Type
		{
			get { return ExpressionLinkType.Parameter; }
		}
	}
}
