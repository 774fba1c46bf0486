using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Common.Expressions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System;
using DataFilter = SolveLix.CodeCruiser.Data.Contracts.DataFilter;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices.Methods
{
    /// <summary>
    /// Action Service Can Execute method clause
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindCanExecuteClause : Data.Contracts.Templates.BaseTransformation<CodeBehindMethodExport<Data.ActionImplementations.Methods.IActionImplementationCanExecuteClauseMethodExport>>
    {
        public override string TransformText()
        {
            this.Write("{\r\n");

            var canExecute = "true";

            var ai = ScriptObject.Data.Implementation;
            if (ai.HasCanExecuteClause)
            {
                canExecute = DataFilter.ExpressionContextFactories.CSharp.GetExpression(ai.CanExecuteClause, Context, Links.ActionParameters(ai, string.Empty), null, out ExpressionVariablesExport expressionVariables);

                foreach (var rp in expressionVariables.Permissions) {
                    WriteLine(Context.Security.ResolveExpression(rp, true));
                }
                foreach (var gcp in expressionVariables.GlobalContextProperties) {
                    WriteLine(Context.GlobalContexts.ResolveExpression(gcp, true));
                }
            }

            this.Write("    return " + canExecute + ";\r\n");
            this.Write("}");

            return this.GenerationEnvironment.ToString();
        }
    }
}
