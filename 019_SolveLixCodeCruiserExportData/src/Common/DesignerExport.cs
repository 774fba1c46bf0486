/*
 * Serves as the abstract base for exports whose name comes from another export: the sealed
 * GetExportName appends ".Designer", so "Form1" becomes "Form1.Designer".
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Common
{
    [DependUponExportImportFormat]
    public abstract class DesignerExport : TextTransformExportData
    {
        public sealed override string GetExportName(string dependUponExportName)
        {
            return $"{dependUponExportName}.Designer";
        }
    }
}
