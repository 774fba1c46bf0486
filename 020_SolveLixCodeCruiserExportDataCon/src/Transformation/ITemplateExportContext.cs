/*
 * Shared settings and services for a template export run: debug mode, naming, and the template,
 * expression and link services. It also holds the system objects, which, unlike the rest, can be
 * replaced through a setter. Type managers, global contexts and permissions are fetched for each
 * StandardProjects value.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    public interface ITemplateExportContext
    {
        bool IsDebugMode { get; }
        string ModuleName { get; }
        string NamespacePrefix { get; }
        ITemplateService Templates { get;   }
        IFieldExpressionProcessor ExpressionProcessor { get; }
        ISysObjectsContext SysObjectsContext { get; set; }
        string ApplicationName { get; }
        bool SupportReporting { get; }
        IGlobalExpressionLinksManager LinksManager { get; }

        IExportDataTypeManager GetTypeManager(StandardProjects project);
        IExportGlobalContextsContainer GetGlobalContexts(StandardProjects project);
        IExportPermissionsContainer GetSecurity(StandardProjects project);
    }
}
