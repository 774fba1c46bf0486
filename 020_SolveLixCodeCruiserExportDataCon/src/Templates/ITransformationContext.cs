/*
 * Holds what a template sees while it renders one export: names for the namespace, class and
 * module, the export file and its path, the template, resource, expression, link and system object
 * services, and the GUI settings. It extends the expression context from the data contracts, so
 * the same object can be passed wherever that context is expected. Transform renders any object
 * for a given platform, and PrintUsings builds the using directives.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using Microsoft.Extensions.DependencyInjection;
using System;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;
 
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    public interface ITransformationContext: SolveLix.CodeCruiser.Data.Contracts.Export.ITransformationExpressionContext
    {
        IRootExport Parent { get;  } 
        SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources.IResources Resources { get; }
        IGuiSettingsContext GuiSettings { get; }
        string Namespace { get; }
        string RootNamespace { get; }
        string ClassName { get; }
        IExportImportConfiguration ExportFile { get; }
        string ExportFilePath { get; }
        bool IsDebugMode { get; }
        string ModuleName { get; }

        ITemplateService Templates { get;} 
        ISysObjectsContext SysObjects { get; }
        IFieldExpressionProcessor ExpressionProcessor { get; }
        IGlobalExpressionLinksManager LinksManager { get; }
        string ApplicationName { get;  }
        bool SupportReporting { get; }
        string NamespacePrefix { get; }

      

        /// <summary>
        /// Takes any object plus the target platform and returns the rendered text.
        /// </summary>
        string Transform(Object obj, IPlatform platform);
        /// <summary>
        /// The params arrays mean each overload can be called with no extra namespaces; the other
        /// two take one or several data type consumers alongside them.
        /// </summary>
        string PrintUsings(params string[] usings);
        string PrintUsings(IExportDataTypeConsumer consumer, params string[] extraUsings);
        string PrintUsings(IExportDataTypeConsumer[] consumers, params string[] extraUsings);
    }
}
