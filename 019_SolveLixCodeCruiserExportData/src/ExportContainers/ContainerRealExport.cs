using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.ExportContainers
{
    /// <summary>
    /// Contains allocated resources during export transformation. Executes export file transforamtion and saving it on some path.
    /// </summary>
    public abstract class ContainerRealExport : IExportContainer
    {
        /// <summary>
        /// Handlers are called in registration order for every exported file; the same handler
        /// registered twice is called twice.
        /// </summary>
        private readonly List<ExportFileHandlerDelegate> _fileHandlers;

        /// <param name="context">Export initialize resource bag.</param>
        /// <param name="exportManager">Export manager.</param>
        /// <param name="security">Security permissions bag.</param>
        /// <param name="globalContexts">Global context bag.</param>
        /// <param name="usings">Usings bag.</param>
        /// <param name="typesManager">Type manager of export objects by using of DataTypeSystem.</param>
        protected ContainerRealExport(IInitializationExportContext context, IExportManager exportManager, IExportDataTypeManager typesManager, IExportPermissionsContainer security, IExportGlobalContextsContainer globalContexts, ICommonUsings usings)
        {
            this.Context = context;
            this.ExportManager = exportManager;
            this.TypesManager = typesManager;
            this.Security = security;
            this.Usings = usings;
            this.GlobalContexts = globalContexts;
            this._fileHandlers = new List<ExportFileHandlerDelegate>();
        }

        /// <summary>
        /// Gets export initialize resource bag.
        /// </summary>
        protected IInitializationExportContext Context { get; }

        /// <summary>
        /// Gets or sets an instance oh export manager.
        /// </summary>
        protected IExportManager ExportManager { get; set; }

        /// <inheritdoc />
        public IExportDataTypeManager TypesManager { get; }

        /// <inheritdoc />
        public IExportPermissionsContainer Security { get; }

        /// <inheritdoc />
        public IExportGlobalContextsContainer GlobalContexts { get; }

        /// <inheritdoc />
        public ICommonUsings Usings { get; }

        /// <inheritdoc />
        public void Apply(IExportImportProfile profile)
        {
            // A profile is applied through its export configuration; a null profile throws here,
            // but a null configuration is ignored further down.
            this.Apply(profile.ExportImportConfiguration);
        }

        /// <inheritdoc />
        public IExportImportConfiguration ApplyData(Contracts.Transformation.Data.IExportData exportObject)
        {
            return this.Apply(exportObject.ToExportFile());
        }

        /// <inheritdoc />
        public IExportImportConfiguration ApplyData(Contracts.Transformation.Data.IExportData exportObject, string path, string extraPath = null, bool overrideExisted = false)
        {
            return this.Apply(exportObject.ToExportFile(path, extraPath, overrideExisted));
        }

        /// <inheritdoc />
        public IExportImportConfiguration ApplyData(Contracts.Transformation.Data.IExportData exportObject, IExportImportConfiguration parentConfiguration)
        {
            return this.Apply(exportObject.ToExportFile(parentConfiguration));
        }

        /// <inheritdoc />
        public void Apply(IEnumerable<IExportImportProfile> profiles)
        {
            // A null profile sequence is treated like an empty one and exports nothing.
            if (profiles == null)
            {
                return;
            }

            foreach (IExportImportProfile profile in profiles)
            {
                this.Apply(profile);
            }
        }

        /// <inheritdoc />
        public void RegisterHandler(ExportFileHandlerDelegate handler)
        {
            this._fileHandlers.Add(handler);
        }

        /// <inheritdoc />
        public void ClearHandlers()
        {
            this._fileHandlers.Clear();
        }

        /// <summary>
        /// A null export file is skipped and returns null, so ApplyData returns null when the data
        /// produces no export file.
        /// </summary>
        private IExportImportConfiguration Apply(IExportImportConfiguration exportFile)
        {
            if (exportFile == null)
            {
                return null;
            }

            this.ExportFile(exportFile);

            return exportFile;
        }

        private bool ExportFile(IExportImportConfiguration exportFile)
        {
            // A fresh transformation context is built per file, so resources and settings in
            // effect at this moment are captured for this file.
            ITransformationContext context = this.CreateTransformationContext(this.Context, this.TypesManager, this.Security, this.GlobalContexts, this.Usings, exportFile);
            bool result = this.ExportManager.ExportFile(context);

            // The relative path is taken after the export, from the same context the export
            // manager used.
            string relativePath = this.GetRelativePath(context);

            // Handlers are told about the file even when the export result is false, and they do
            // not receive that result; only HandleExportedFile sees it.
            this.HandleExportedFile(relativePath, context, result);
            this.HandleByHandlers(relativePath, exportFile);

            return result;
        }

        private void HandleByHandlers(string relativePath, IExportImportConfiguration exportFile)
        {
            foreach (ExportFileHandlerDelegate handler in this._fileHandlers)
            {
                // An exception from a handler stops the remaining handlers and is passed to the
                // caller before the result is returned.
                handler(relativePath, exportFile);
            }
        }

        /// <summary>
        /// Creates transformation context.
        /// </summary>
        /// <param name="context">Export initialize resource bag.</param>
        /// <param name="typesManager">Type manager of export objects by using of DataTypeSystem.</param>
        /// <param name="security">Security settings.</param>
        /// <param name="globalContexts">Global contexts of exported objects.</param>
        /// <param name="usings">Usings for exported file.</param>
        /// <param name="exportFile">Export file.</param>
        /// <returns>Transformation context.</returns>
        public abstract ITransformationContext CreateTransformationContext(ITemplateExportContext context, IExportDataTypeManager typesManager, IExportPermissionsContainer security, IExportGlobalContextsContainer globalContexts, ICommonUsings usings, IExportImportConfiguration exportFile);

        /// <summary>
        /// Gets relative path for export file.
        /// </summary>
        /// <param name="context">Export transformation context.</param>
        /// <returns>Relative path.</returns>
        protected abstract string GetRelativePath(ITransformationContext context);

        /// <summary>
        /// Handle export result, if required.
        /// </summary>
        /// <param name="relativePath">Relative path of exported file.</param>
        /// <param name="context">Export transformation context.</param>
        /// <param name="result">Export result.</param>
        protected virtual void HandleExportedFile(string relativePath, ITransformationContext context, bool result)
        {
        }

        /// <summary>
        /// Gets directory path of this export.
        /// </summary>
        public abstract string Dir { get; }

        /// <summary>
        /// Gets name of result export file.
        /// </summary>
        public abstract string Name { get; }
    }
}
