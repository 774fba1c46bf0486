using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using System.IO;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.ExportContainers
{
    /// <summary>
    /// Executes project transformations.
    /// </summary>
    public abstract class BaseProjectExport : FileContainerRealExport, IProjectExport
    {
        private IResources _resources;

        /// <param name="path">Path for saving project.</param>
        /// <param name="context">Export initialize resource bag.</param>
        /// <param name="exportManager">Export manager.</param>
        /// <param name="standardProject">The metadata about standard project.</param>
        protected BaseProjectExport(string path, StandardProjects standardProject, IInitializationExportContext context, IExportManager exportManager)
            : base(path, context, exportManager, context.GetTypeManager(standardProject), context.GetSecurity(standardProject), context.GetGlobalContexts(standardProject), context.GetCommonUsings(standardProject))
        {
            StandardProject = standardProject;
            // For "C:\Src\App.Web.csproj" this gives the directory "C:\Src" used as the base for
            // relative paths, and the root namespace "App.Web".
            ProjectDirectoryPath = Path.GetDirectoryName(path);
            RootNamespace = Path.GetFileNameWithoutExtension(path);
        }

        private string ProjectDirectoryPath { get; set; }

        /// <summary>
        /// Gets root namespace.
        /// </summary>
        public string RootNamespace { get; protected set; }

        /// <summary>
        /// Gets an instance containing metadata about standard project.
        /// </summary>
        public StandardProjects StandardProject { get; }

        /// <summary>
        /// Saves the project.
        /// </summary>
        public abstract void Save();

        /// <summary>
        /// Sets resources which will be applied while transformations and inserted in the export file.
        /// </summary>
        /// <param name="resources">An instance containing resources.</param>
        public void SetResources(IResources resources)
        {
            // Resources are read when each transformation context is created, so they affect only
            // files exported after this call and before ClearResources.
            _resources = resources;
        }

        /// <summary>
        /// Clears previously set resources.
        /// </summary>
        public void ClearResources()
        {
            _resources = null;
        }

        /// <inheritdoc />
        public sealed override ITransformationContext CreateTransformationContext(ITemplateExportContext context, IExportDataTypeManager typesManager, IExportPermissionsContainer security, IExportGlobalContextsContainer globalContexts, ICommonUsings usings, IExportImportConfiguration exportFile)
        {
            // Sealed so every file in a project export gets a context that carries this project
            // and its current resources.
            return TransformationContext.Create(context, typesManager, security, globalContexts, usings, exportFile, this, _resources);
        }

        /// <inheritdoc />
        protected sealed override string GetRelativePath(ITransformationContext context)
        {
            // Export file paths are made relative to the project directory, not to the project
            // file itself.
            return PathHelper.EvaluateRelativePath(ProjectDirectoryPath, context.ExportFilePath);
        }
    }
}
