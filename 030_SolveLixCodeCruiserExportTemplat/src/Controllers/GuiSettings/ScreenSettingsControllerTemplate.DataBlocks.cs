/*
 * Emits one private DataBlockContent method per block region into the generated controller. It
 * writes the header under the name GetDataBlockMethodName returns, then a body chosen by the
 * block's kind through one of three printers, then the closing brace.
 */
using System;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers.GuiSettings
{
    public partial class ScreenSettingsControllerTemplate
    {
        /// <summary>
        ///     Writes the content method of a block region (named by GetDataBlockMethodName), its body by block kind
        /// </summary>
        private void PrintGetDataBlockMethod(BlockRegion item)
        {
            this.Write("    \r\n    private DataBlockContent ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetDataBlockMethodName(item)));
            this.Write("(ScreenSettingsContext context)\r\n    {\r\n");

            // Patterns are tried in order, so a block that matches more than one kind takes the
            // first: grid, then details, then chart-like.
            switch (item.ScreenBlock)
            {
                case GridScreenBlock grid:
                    PrintGridDataBlockMethod(item, grid);
                    break;
                case DetailsScreenBlock details:
                    PrintDetailsDataBlockMethod(item, details);
                    break;
                case IChartLikeScreenBlock chart:
                    PrintChartDataBlockMethod(item, chart);
                    break;
                default:
                    // An unmatched or null block stops generation. The block's Type is reported as
                    // the actual value, and it is null when ScreenBlock itself is null.
                    throw new ArgumentOutOfRangeException(nameof(item), item.ScreenBlock?.Type, null);
            }

            this.Write("    }\r\n");
        }
    }
}
