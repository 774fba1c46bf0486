/*
 * Holds what a transformation template needs while one export file is generated. Some services are
 * passed in; others are forwarded from the wrapped ITemplateExportContext. Create is the only way
 * to build an instance. When an export file configuration is given, Create writes the computed
 * directory and file path back into that configuration and derives the class name. For a project
 * parent it also derives the namespace. Transform renders an object with the template pack found
 * for its runtime type and platform. PrintUsings builds the sorted using block for generated code.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Expressions;
    using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
    using SolveLix.CodeCruiser.Data.Contracts.Solution;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    public sealed class TransformationContext: 
        ITransformationContext, 
        ITransformationExpressionContext
    {
        /// <summary>
        /// Supplies debug mode, module name, namespace prefix, templates, system objects,
        /// expression services, application name and reporting support through the forwarding
        /// properties below.
        /// </summary>
        private readonly ITemplateExportContext _context;

        public static ITransformationContext Create(
            ITemplateExportContext context, 
            IExportDataTypeManager typesManager, 
            IExportPermissionsContainer security,
            IExportGlobalContextsContainer globalContexts,
            ICommonUsings usings, 
            IExportImportConfiguration exportFile, 
            IRootExport parent,
            Resources.IResources resources)
        {
            // ExportFile is assigned in the initializer before ExportPath is read below, because
            // ExportPath throws while ExportFile is null.
            var ret = new TransformationContext(context, typesManager, security, globalContexts, usings, parent, resources)
            {
                ExportFile = exportFile
            };

            if (exportFile != null)
            {
                // These reads compute paths from Parent.Dir and the file's Path, ExtraPath and
                // FileName. A null parent makes ExportPath throw InvalidOperationException here.
                exportFile.ExportPath = ret.ExportPath;
                exportFile.ExportFilePath = ret.ExportFilePath;
                // DependUponFileName takes precedence over FileName, minus its extension. For
                // example, DependUponFileName "Order.cs" gives class name "Order".
                ret.ClassName = Path.GetFileNameWithoutExtension(exportFile.DependUponFileName ?? exportFile.FileName);

                if (parent is IProjectExport proj)
                {
                    // With RootNamespace "App" and Path "Screens/Orders", Namespace becomes
                    // "App.Screens.Orders". An empty Path leaves just "App". A parent that is not
                    // a project export leaves Namespace and RootNamespace null.
                    ret.Namespace = !string.IsNullOrEmpty(exportFile.Path)
                        ? proj.RootNamespace + "." + NormalizeNamespacePath(exportFile.Path)
                        : proj.RootNamespace;
                    ret.RootNamespace = proj.RootNamespace;
                }
            }

            return ret;
        }

        private TransformationContext(
            ITemplateExportContext context, 
            IExportDataTypeManager typesManager, 
            IExportPermissionsContainer security,
            IExportGlobalContextsContainer globalContexts,
            ICommonUsings usings, 
            IRootExport parent, 
            Resources.IResources resources)
        {
            TypesManager = typesManager;
            Usings = usings;
            Parent = parent;
            _context = context;
            Security = security;
            GlobalContexts = globalContexts;
            Resources = resources;
        }

        public IExportDataTypeManager TypesManager { get; }
        public ICommonUsings Usings { get; set; }

        public string Namespace { get; private set; }

        public string RootNamespace { get; private set; }
        public string ClassName { get; private set; }

        public IRootExport Parent { get; }

        public Resources.IResources Resources { get; }

        /// <summary>
        /// Comes from a shared singleton rather than from the constructor arguments.
        /// </summary>
        public IGuiSettingsContext GuiSettings => GuiSettingsContext.Instance;

        public bool IsDebugMode => _context.IsDebugMode;

        public string ModuleName => _context.ModuleName;

        public string NamespacePrefix => _context.NamespacePrefix;

        public IExportPermissionsContainer Security { get; }

        public ITemplateService Templates => _context.Templates;

        public ISysObjectsContext SysObjects => _context.SysObjectsContext;

        public IFieldExpressionProcessor ExpressionProcessor => _context.ExpressionProcessor;

        public IGlobalExpressionLinksManager LinksManager => _context.LinksManager;

        public string ApplicationName => _context.ApplicationName;

        public bool SupportReporting => _context.SupportReporting;

        public IExportImportConfiguration ExportFile { get; private set; }

        /// <summary>
        /// Joins Parent.Dir, the file's Path and its ExtraPath, each with separators normalized. An
        /// empty part adds nothing, so Dir "out", Path "a\b" and ExtraPath "" give "out/a/b" where
        /// '/' is the separator.
        /// </summary>
        public string ExportPath
        {
            get
            {
                if (Parent == null)
                {
                    throw new InvalidOperationException("Export context has no parent export container.");
                }
                if (ExportFile == null)
                {
                    throw new InvalidOperationException("Export context has no export file configuration.");
                }
                string exportPath = NormalizePathPart(ExportFile.Path ?? String.Empty);
                string extraExportPath = NormalizePathPart(ExportFile.ExtraPath ?? String.Empty);
                return Path.Combine(Path.Combine(Parent.Dir, exportPath), extraExportPath);
            }
        }

        public string ExportFilePath
        {
            // Goes through ExportPath, so the same parent and configuration checks apply before
            // FileName is appended.
            get { return Path.Combine(ExportPath, ExportFile.FileName); }
        }

        /// <summary>
        /// Maps both slash kinds to the current platform separator. Blank input becomes empty,
        /// which Path.Combine then ignores.
        /// </summary>
        private static string NormalizePathPart(string pathPart)
        {
            if (String.IsNullOrWhiteSpace(pathPart))
            {
                return string.Empty;
            }
            return pathPart.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Turns both slash kinds into dots, so "Screens\Orders" becomes "Screens.Orders".
        /// </summary>
        private static string NormalizeNamespacePath(string pathPart)
        {
            if (String.IsNullOrWhiteSpace(pathPart))
            {
                return string.Empty;
            }

            return pathPart.Replace('\\', '.').Replace('/', '.');
        }

        /// <summary>
        /// Looks up the pack by the object's runtime type, not a declared base type, so obj must
        /// not be null. When no pack matches, it throws. Otherwise it creates a template bound to
        /// this context and returns the rendered text.
        /// </summary>
        public string Transform(object obj, IPlatform platform)
        {
            var type = obj.GetType();
            var templateList = Templates;
            var templatePack = templateList.GetTemplatePack(type, platform);
            if(templatePack == null)
            {
                throw new Exception(String.Format("Unable to locate template pack for type '{0}', platform: '{1}'", type, platform));
            }
            var template = templatePack.CreateTemplate(obj, this);
            return template.TransformText();
        }

        public IExportGlobalContextsContainer GlobalContexts { get; }

        public string PrintUsings(params string[] usings)
        {
            // Passes an empty consumer array, so only the given usings are printed.
            return PrintUsings(Array.Empty<IExportDataTypeConsumer>(), usings);
        }

        public string PrintUsings(IExportDataTypeConsumer consumer, params string[] extraUsings)
        {
            return PrintUsings(new[] { consumer }, extraUsings);
        }

        public string PrintUsings(IExportDataTypeConsumer[] consumers, params string[] extraUsings)
        {
            // Collects the usings the type manager reports for the consumers, then adds the extra
            // ones.
            var all = TypesManager.GetUsings(consumers).ToList();
            all.AddRange(extraUsings);
            var sb = new StringBuilder();
            // Blank entries are dropped. Each remaining entry is trimmed and formatted with
            // NamespacePrefix as {0}, so "{0}.Common" becomes the prefix plus ".Common".
            // Duplicates are removed after formatting. System and Microsoft namespaces sort first,
            // since false orders before true, and each group is then ordered alphabetically.
            foreach (var u in all.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => string.Format(u.Trim(), NamespacePrefix)).Distinct().OrderBy(u => !(u.StartsWith("System") || u.StartsWith("Microsoft"))).ThenBy(u => u))
            {
                // Emits one line of the form "using X;" per namespace.
                sb.AppendFormat("using {0};", u);
                sb.AppendLine();
            }

            return sb.ToString();
        }
    }
}
