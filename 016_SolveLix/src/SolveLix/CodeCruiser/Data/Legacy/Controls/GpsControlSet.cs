/*
 * Attaches kind-specific custom data to a designer control, based on the flags of its control
 * template, on top of the template lookups it inherits from CommonControlSet.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    public sealed class GpsControlSet : CommonControlSet
    {
        public const string Double_List_Control = "DoubleListControl";
        public const string Wizard_Data_Grid = "GridEditorControlView";


        public override void InitializeControl(ITreeItemTypeDefinition dataObject, IControlTemplate controlTemplate, IDesignerControl control)
        {
            IDesignerControl result = control;
            // The checks are not exclusive. Each matching flag overwrites CustomData, so the last
            // matching flag wins, and link label is checked last. A template with none of these
            // flags leaves CustomData as it was. Each custom data object is given the control
            // itself.
            if (controlTemplate.IsComboboxControl) result.CustomData = new CustomControls.ComboBox(result);
            if (controlTemplate.IsDateTimeControl) result.CustomData = new CustomControls.DateTimeEditor(result);
            if (controlTemplate.IsMultiLineControl) result.CustomData = new CustomControls.MultiLineEditor(result);
            if (controlTemplate.IsNumericEditorControl) result.CustomData = new CustomControls.NumericEditor(result);
            if (controlTemplate.IsCurrencyEditorControl) result.CustomData = new CustomControls.CurrencyEditor(result);
            if (controlTemplate.IsFileUploader) result.CustomData = new CustomControls.FileUploader(result);
            if (controlTemplate.IsLinkLabel) result.CustomData = new CustomControls.LinkLabel(result);
        }
    }
}
