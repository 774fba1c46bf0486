/*
 * A filter link for a wizard parameter. The result text comes from Links.ResolveResult on the
 * parameter, prefix and name handler. The data type key and handle come from the parameter, and
 * Type reports Parameter.
 */
using SolveLix.DatatypeSystem.Contracts;
using System;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public sealed class WizardParameterExpressionLink : TypedExpressionLink
    {
        public WizardParameterExpressionLink(string filterValue, string prefix, IWizardParameter parameter, INameHandler nameHandler)
            : base(filterValue,  Links.ResolveResult(parameter, prefix, nameHandler))
        {
            Parameter = parameter;
        }

        /// <summary>
        /// Set only in the constructor and used for both data type members.
        /// </summary>
        public IWizardParameter Parameter { get; }

        public override Guid DataTypeKey => Parameter.DataTypeKey;
        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            return Parameter.GetDataType(manager);
        }

        public override ExpressionLinkType Type => ExpressionLinkType.Parameter;
    }
}
