/*
 * Contract for a business object that combines export, naming and import/export profile interfaces
 * with a Selected flag.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base {
    public interface INotifyBusinessObject : IBusinessData, IExportData, INamedObject, IExportImportProfile {
        bool Selected { get; set; }
    }
}
