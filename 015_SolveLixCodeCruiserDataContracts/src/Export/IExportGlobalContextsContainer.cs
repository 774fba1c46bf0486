/*
 * Gives export code the global contexts, the service each context is used through, and code text
 * for a context-property expression.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface IExportGlobalContextsContainer
    {
        IReadOnlyCollection<IGlobalContext> Contexts { get; }

        UsedService GetGlobalContextService(IGlobalContext context);

        string ResolveExpression(IGlobalContextPropertyExpressionExport expression, bool includeVarInitialization = true);
    }

    /// <summary>
    /// VariableName is read-only, while Context and Property can be set, so a caller supplies the
    /// context and property the expression refers to.
    /// </summary>
    public interface IGlobalContextPropertyExpressionExport
    {
        string VariableName { get; }

        IGlobalContext Context { get; set; }

        IGlobalContextProperty Property { get; set; }
    }
}
