using System;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    /// <summary>
    /// Implementation of control logics set
    /// </summary>
    public class ControlLogicsSet : IControlLogics
    {
        /// <summary>
        /// Multi-line editor logics tempalte
        /// </summary>
        public Func<MultiLineEditor, CustomDataCodeConcrete<MultiLineEditor>> MultiLineLogics { get; set; }

        /// <summary>
        /// Currency editor logics tempalte
        /// </summary>
        public Func<CurrencyEditor, CustomDataCodeConcrete<CurrencyEditor>> CurrencyLogics { get; set; }

        /// <summary>
        /// Combobox editor logics template
        /// </summary>
        public Func<ComboBox, IExportDataTypeManager, CustomDataCodeConcrete<ComboBox>> ComboboxLogics { get; set; }

        /// <summary>
        /// Datetime editor logics template
        /// </summary>
        public Func<DateTimeEditor, CustomDataCodeConcrete<DateTimeEditor>> DateTimeEditorLogics { get; set; }

        /// <summary>
        /// Numeric editor logics template
        /// </summary>
        public Func<NumericEditor, IExportDataTypeManager, CustomDataCodeConcrete<NumericEditor>> NumericEditorLogics { get; set; }

        /// <summary>
        /// File uploader logics tempalte
        /// </summary>
        public Func<FileUploader, CustomDataCodeConcrete<FileUploader>> FileUploaderLogics { get; set; }

        /// <summary>
        /// Link label logics tempalte
        /// </summary>
        public Func<LinkLabel, CustomDataCodeConcrete<LinkLabel>> LinkLabelLogics { get; set; }


        /// <summary>
        /// returns multi-line logics instance
        /// </summary>
        /// <param name="data">control custom data</param>
        /// <returns>multi-line logics</returns>
        public ICustomDataCode GetMultiLineLogics(ICustomData data)
        {
            // With no hook assigned this returns null. If data is not a MultiLineEditor, the cast
            // throws InvalidCastException.
            if (MultiLineLogics != null)
                return MultiLineLogics((MultiLineEditor)data);
            return null;
        }

        /// <summary>
        /// returns currency logics instance
        /// </summary>
        /// <param name="data">control custom data</param>
        /// <returns>currency logics</returns>
        public ICustomDataCode GetCurrencyLogics(ICustomData data)
        {
            // With no hook assigned this returns null. If data is not a CurrencyEditor, the cast
            // throws InvalidCastException.
            if (CurrencyLogics != null)
                return CurrencyLogics((CurrencyEditor)data);
            return null;
        }

        /// <summary>
        /// Returns null when ComboboxLogics is unset. typesManager is passed on to the hook
        /// unchanged.
        /// </summary>
        public ICustomDataCode GetComboboxLogics(ICustomData data, IExportDataTypeManager typesManager)
        {
            // If data is not a ComboBox, the cast throws InvalidCastException.
            if (ComboboxLogics != null)
                return ComboboxLogics((ComboBox)data, typesManager);
            return null;
        }

        /// <summary>
        /// Returns null when DateTimeEditorLogics is unset.
        /// </summary>
        public ICustomDataCode GetDateTimeEditorLogics(ICustomData data)
        {
            // If data is not a DateTimeEditor, the cast throws InvalidCastException.
            if (DateTimeEditorLogics != null)
                return DateTimeEditorLogics((DateTimeEditor)data);
            return null;
        }

        /// <summary>
        /// Returns null when NumericEditorLogics is unset. typesManager is passed on to the hook
        /// unchanged.
        /// </summary>
        public ICustomDataCode GetNumericEditorLogics(ICustomData data, IExportDataTypeManager typesManager)
        {
            // If data is not a NumericEditor, the cast throws InvalidCastException.
            if (NumericEditorLogics != null)
                return NumericEditorLogics((NumericEditor)data, typesManager);
            return null;
        }

        /// <summary>
        /// Returns null when FileUploaderLogics is unset.
        /// </summary>
        public ICustomDataCode GetFileUploaderLogics(ICustomData data)
        {
            // If data is not a FileUploader, the cast throws InvalidCastException.
            if (FileUploaderLogics != null)
                return FileUploaderLogics((FileUploader)data);
            return null;
        }

        /// <summary>
        /// Returns null when LinkLabelLogics is unset.
        /// </summary>
        public ICustomDataCode GetLinkLabelLogics(ICustomData data)
        {
            // If data is not a LinkLabel, the cast throws InvalidCastException.
            if (LinkLabelLogics != null)
                return LinkLabelLogics((LinkLabel)data);
            return null;
        }
    }
}
