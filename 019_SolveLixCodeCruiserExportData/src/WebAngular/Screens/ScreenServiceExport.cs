using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Actions.Service;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Screens
{
    /// <summary>
    /// Browser service of a screen: its actions, its block regions and, per block with a source
    /// filter, the OData filter built from the screen's context state.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class ScreenServiceExport : NamedTextTransformExportData
    {
        public ScreenServiceExport(Screen screen, WebAngularServiceWorkActionExportContext context, IDataTypeManager typesManager, string name) : base(name)
        {
            Screen = screen;
            ActionExports = ServiceWorkActionExportFactory.GetScreenActions(screen, context).ToArray();
            BlockRegions = screen.GetBlockRegions().ToArray();
            DataFilters = BlockRegions.Where(r => r.ScreenBlock.HasSourceFilter).ToDictionary(r => r.CodeName, r => ExpressionContextFactories.JavaScriptOData
                .Create(Links.PropertyMemberLinks(r.ScreenBlock.DataSource), Links.JavaScriptOData(screen.ScreenParameters("contextState.parameters.", WebClientNameHandler.Instance)))
                .ApplyToExpression(typesManager, r.ScreenBlock.SourceFilter));
        }

        public Screen Screen { get; }

        public IReadOnlyCollection<ActionExport> ActionExports { get; }

        public IReadOnlyCollection<BlockRegion> BlockRegions { get; }

        public IReadOnlyDictionary<string, string> DataFilters { get; }
    }

    /// <summary>
    /// Markup of a screen's layout for the browser client, named after the screen.
    /// </summary>
    [HtmlExportImportFormat]
    public sealed class ScreenWebTemplateExport : NamedTextTransformExportData
    {
        public ScreenWebTemplateExport(Screen screen) : base(WebClientNameHandler.Instance.FileName(screen.Name))
        {
            Screen = screen;
        }

        public Screen Screen { get; }
    }
}
