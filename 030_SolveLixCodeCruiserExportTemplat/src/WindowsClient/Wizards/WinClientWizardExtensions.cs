/*
 * Turns a wizard's condition expression into C# text for the generated Windows client. Both public
 * entry points delegate to one private resolver; the presenter variant passes a "Wizard." prefix,
 * so parameter references come out as "Wizard.Parameters." instead of "Parameters.". The resolver
 * builds two link maps over the wizard's data object, converts the condition with them, then joins
 * the result with optional leading and trailing conditions.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter.CSharp;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards
{
    public static class WinClientWizardExtensions
    {
        public static string ResolveConditionForWizardPage(this WizardLegacy wizard,
            IExportDataTypeManager typesManager,
            string condition, string beforeCond = null, string afterCond = null)
        {
            return ResolveCondition(wizard, typesManager, condition, beforeCond, afterCond);
        }

        public static string ResolveConditionForWizardPresenter(this WizardLegacy wizard,
            IExportDataTypeManager typesManager,
            string condition, string beforeCond = null, string afterCond = null)
        {
            return ResolveCondition(wizard, typesManager, condition, beforeCond, afterCond, "Wizard.");
        }

        static string ResolveCondition(this WizardLegacy wizard,
            IExportDataTypeManager typesManager,
            string condition, string beforeCond, string afterCond, string wizardParametersPrefix = "")
        {
            var ctx = wizard.DataObject;
            Func<string, ExpressionLink> PropertyMemberContext1 = Links.WizardParameters(
                Links.PropertyMemberLinks(ctx, "CurrentObject."), wizardParametersPrefix + "Parameters.", wizard.OriginWizard, WinClientNameHandler.Instance);
            // Unlike the first map, this one is also given an "OriginalObject." prefix besides
            // "CurrentObject.".
            Func<string, ExpressionLink> PropertyMemberContext2 = Links.WizardParameters(
                Links.PropertyMemberLinks(ctx, "CurrentObject.", "OriginalObject."), wizardParametersPrefix + "Parameters.", wizard.OriginWizard, WinClientNameHandler.Instance);

            var ctxCtx = new CSharpExpressionContext(PropertyMemberContext1, PropertyMemberContext2);

            var resultCond = ctxCtx.ApplyToExpression(typesManager.Manager, condition);

            string[] conds = { beforeCond, resultCond, afterCond };
            // Null or empty parts are dropped before joining, e.g. beforeCond "a", an empty
            // resolved condition and afterCond "b" give "a && b".
            resultCond = string.Join(" && ", conds.Where(s => !string.IsNullOrEmpty(s)));

            // When every part is empty or whitespace, the literal "true" is returned, so an absent
            // condition always holds.
            return !string.IsNullOrWhiteSpace(resultCond) ? resultCond : "true";
        }
    }
}
