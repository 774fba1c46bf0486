/*
 * Builds designer code for a numeric editor from its properties and its bound data type. It may
 * emit a mask, a nullable flag, a format string and a numeric type. The data type manager taken
 * from the export manager in the constructor is used to read the binding's nullability.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using System;
    using System.Text;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
    using SolveLix.DatatypeSystem.Contracts;

    internal sealed class NumericEditorLogics : CustomDataCodeConcrete<NumericEditor>
    {
        private readonly IDataTypeManager _dataTypeManager;

        public NumericEditorLogics(NumericEditor control, IExportDataTypeManager exportDataTypeManager)
            : base(control)
        {
            this._dataTypeManager = exportDataTypeManager.Manager;
        }

        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            var blockName = Control.Parent.Variable;

            // When Step exceeds 1, the mask has fifteen integer digits and Step fractional digits.
            // Step 3 with negatives allowed gives "-nnnnnnnnnnnnnnn.nnn", while Step 0 or 1 emits
            // no mask here.
            if (properties.Step > 1)
            {
                var maskNumber = String.Empty;
                for (var i = 0; i < properties.Step; i++)
                {
                    maskNumber = $"{maskNumber}{"n"}";
                }

                var negativeString = properties.AllowNegativeNumbers ? "-" : string.Empty;

                result.AppendLine(
                    $@"this.{blockName}.MaskInput = ""{negativeString}nnnnnnnnnnnnnnn.{maskNumber}"";");
            }

            // A non-blank Format is appended after the Step mask, so its MaskInput assignment runs
            // later in the generated code and wins.
            if (!String.IsNullOrWhiteSpace(properties.Format))
            {
                result.AppendLine($@"this.{blockName}.MaskInput = ""{properties.Format}"";");
            }

            if (Control.Parent.BindingMember.GetDataType(this._dataTypeManager).IsNullable)
            {
                result.AppendLine($"this.{blockName}.Nullable = true;");
            }

            if (!String.IsNullOrWhiteSpace(properties.StringFormat))
            {
                result.AppendLine($@"this.{blockName}.FormatString  = ""{properties.StringFormat}"";");
            }

            // NumericType is set only alongside a Step mask, and only for Decimal or Double
            // bindings. Any other data type key gets no NumericType line.
            if (properties.Step > 1)
            {
                if (Control.Parent.BindingMember.DataTypeKey == DataTypeGuids.Decimal)
                {
                    result.AppendLine($"this.{blockName}.NumericType = NumericType.Decimal;");
                }

                if (Control.Parent.BindingMember.DataTypeKey == DataTypeGuids.Double)
                {
                    result.AppendLine($"this.{blockName}.NumericType = NumericType.Double;");
                }
            }

            return result.ToString();
        }

        private NumericEditorProperties GetProperties()
        {
            return (Control.Parent.ControlProperties as NumericEditorProperties)
                   ?? new NumericEditorProperties();
        }
    }
}
