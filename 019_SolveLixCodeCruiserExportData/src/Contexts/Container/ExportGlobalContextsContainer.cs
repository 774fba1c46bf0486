/*
 * Holds the common usings and the global contexts for an export. Subclasses decide how a context
 * maps to a used service and how a property expression is turned into code text.
 */
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Contexts.Container
{
    public abstract class ExportGlobalContextsContainer : IExportGlobalContextsContainer
    {
        /// <summary>
        /// Both arguments are stored as given, with no null check, so the collection is the
        /// caller's own instance.
        /// </summary>
        protected ExportGlobalContextsContainer(ICommonUsings usings, IReadOnlyCollection<IGlobalContext> contexts)
        {
            Usings = usings;
            Contexts = contexts;
        }

        public abstract UsedService GetGlobalContextService(IGlobalContext context);

        public abstract string ResolveExpression(IGlobalContextPropertyExpressionExport expression, bool includeVarInitialization = true);

        protected ICommonUsings Usings { get; private set; }

        public IReadOnlyCollection<IGlobalContext> Contexts { get; private set; }
    }
}
