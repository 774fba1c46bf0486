namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
    using System.Globalization;
    using System.Text;

    internal sealed class CurrencyEditorLogics : CustomDataCodeConcrete<CurrencyEditor>
    {
        public CurrencyEditorLogics(CurrencyEditor control)
            : base(control)
        {
        }

        /// <summary>
        /// Emits nothing when the format is none of the three listed cultures, leaving the editor's
        /// own default format provider.
        /// </summary>
        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            var blockName = this.Control.Parent.Variable;

            // Each case maps the enum name to a culture tag with a hyphen, e.g. fr_FR gives
            // "fr-FR".
            switch (properties.Format)
            {
                case CurrencyFormat.fr_FR:
                    result.AppendLine(
                        $"this.{blockName}.FormatProvider = System.Globalization.CultureInfo.CreateSpecificCulture( \"fr-FR\");");
                    break;
                case CurrencyFormat.en_US:
                    result.AppendLine(
                        $"this.{blockName}.FormatProvider = System.Globalization.CultureInfo.CreateSpecificCulture( \"en-US\");");
                    break;
                case CurrencyFormat.ru_RU:
                    result.AppendLine(
                        $"this.{blockName}.FormatProvider = System.Globalization.CultureInfo.CreateSpecificCulture( \"ru-RU\");");
                    break;
            }

            return result.ToString();
        }

        private CurrencyEditorProperties GetProperties()
        {
            // A missing or mistyped properties object falls back to defaults, so generation never
            // fails on null here.
            return (this.Control.Parent.ControlProperties as CurrencyEditorProperties)
                ?? new CurrencyEditorProperties();
        }
    }
}
