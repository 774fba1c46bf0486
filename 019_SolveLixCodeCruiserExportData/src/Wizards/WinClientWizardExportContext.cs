using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Wizards;

public sealed class WinClientWizardExportContext : WizardExportContext
{
    /// <summary>
    /// The desktop client inputs converter is taken from the export context, so only the desktop
    /// variant is set up here.
    /// </summary>
    public WinClientWizardExportContext(IExportContext exportContext, IDataTypeManager typesManager) : base(exportContext, exportContext.WinClientInputsConverter, typesManager)
    {
    }
}
