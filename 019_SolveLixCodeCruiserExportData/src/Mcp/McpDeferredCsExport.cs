/*
 * Produces C# text whose content is computed only on demand. The factory passed in is called again
 * on every render, through both the public RenderGeneratedText and the overridden GetText. The
 * export name is always the base name given at construction.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Mcp
{
    /// <summary>
    /// Exports deferred .cs text with an explicit export/base name.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class McpDeferredCsExport : TextExportData
    {
        private string _exportBaseName;
        private Func<string> _contentFactory;

        public McpDeferredCsExport(string exportBaseName, Func<string> contentFactory)
        {
            _exportBaseName = exportBaseName;
            _contentFactory = contentFactory;
        }

        /// <summary>
        /// The dependUponExportName argument is ignored, so this export's name never derives from
        /// another export.
        /// </summary>
        public override string GetExportName(string dependUponExportName)
        {
            return _exportBaseName;
        }

        public string RenderGeneratedText()
        {
            return _contentFactory();
        }

        protected override string GetText(ITransformationContext context, IPlatform platform)
        {
            return _contentFactory();
        }
    }
}
