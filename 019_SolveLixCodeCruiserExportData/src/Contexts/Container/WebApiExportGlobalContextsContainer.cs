/*
 * Provides the CLR global-contexts container for Web API output; it adds no behavior and only
 * passes the usings and contexts to ClrExportGlobalContextsContainer.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Contexts.Container
{
    public sealed class WebApiExportGlobalContextsContainer : ClrExportGlobalContextsContainer
    {
        public WebApiExportGlobalContextsContainer(ICommonUsings usings, IReadOnlyCollection<IGlobalContext> contexts) : base(usings, contexts) { }
    }
}
