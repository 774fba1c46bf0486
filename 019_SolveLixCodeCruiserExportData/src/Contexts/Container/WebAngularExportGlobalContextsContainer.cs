/*
 * Provides a global-contexts container for Angular output: each context is exposed through its
 * variable name, and property reads are emitted as member access on this.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Contexts.Container
{
    public sealed class WebAngularExportGlobalContextsContainer : ExportGlobalContextsContainer
    {
        public WebAngularExportGlobalContextsContainer(ICommonUsings usings, IReadOnlyCollection<IGlobalContext> contexts) : base(usings, contexts) { }

        public override UsedService GetGlobalContextService(IGlobalContext context)
        {
            // Passes empty strings and false for the other UsedService arguments, so only the
            // context's variable name is supplied.
            return new UsedService(string.Empty, string.Empty, context.VariableCodeName, false);
        }

        public override string ResolveExpression(IGlobalContextPropertyExpressionExport expression, bool includeVarInitialization = true)
        {
            // For context variable "user", property "UserName" and VariableName "name", this gives
            // "var name = this.user.userName;", or just "this.user.userName;" without
            // initialization.
            var code = $"this.{ expression.Context.VariableCodeName}.{ NameNormalization.ToCamelCase(expression.Property.CodeName) };";
            if (!includeVarInitialization) return code;

            return $"var {expression.VariableName} = {code}";
        }
    }
}
