/*
 * Factory contract that turns an ICustomData into the ICustomDataCode that generates code for one
 * specific editor kind.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics;

    public interface IControlLogics
    {
        ICustomDataCode GetMultiLineLogics(ICustomData data);

        ICustomDataCode GetCurrencyLogics(ICustomData data);

        /// <summary>
        /// Only the combo box and numeric factories also receive an IExportDataTypeManager.
        /// </summary>
        ICustomDataCode GetComboboxLogics(ICustomData data, IExportDataTypeManager typesManager);

        ICustomDataCode GetDateTimeEditorLogics(ICustomData data);

        ICustomDataCode GetNumericEditorLogics(ICustomData data, IExportDataTypeManager typesManager);

        ICustomDataCode GetFileUploaderLogics(ICustomData data);

        ICustomDataCode GetLinkLabelLogics(ICustomData data);
    }
}
