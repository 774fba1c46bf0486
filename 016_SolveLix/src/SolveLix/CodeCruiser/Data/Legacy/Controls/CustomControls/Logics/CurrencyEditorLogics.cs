/*
 * Emits designer initialization code that sets a currency editor's FormatProvider to a culture
 * chosen from its configured currency format. Settings come from the parent's ControlProperties,
 * falling back to defaults, and the parent's Variable names the field the generated line assigns.
 */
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

        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            // The parent's Variable is spliced into the emitted statement as the this.<field>
            // being configured.
            var blockName = this.Control.Parent.Variable;

            // Each case maps the currency to a culture tag, e.g. Euro gives
            // "fr-FR".
            switch (properties.Format)
            {
                case CurrencyFormat.Euro:
                    result.AppendLine(
                        $"this.{blockName}.FormatProvider = System.Globalization.CultureInfo.CreateSpecificCulture( \"fr-FR\");");
                    break;
                case CurrencyFormat.Us:
                    result.AppendLine(
                        $"this.{blockName}.FormatProvider = System.Globalization.CultureInfo.CreateSpecificCulture( \"en-US\");");
                    break;
                case CurrencyFormat.Ruble:
                    result.AppendLine(
                        $"this.{blockName}.FormatProvider = System.Globalization.CultureInfo.CreateSpecificCulture( \"ru-RU\");");
                    break;
            }

            // Any format outside the three handled cases falls through the switch, so the result
            // is an empty string.
            return result.ToString();
        }

        /// <summary>
        /// A missing or differently typed ControlProperties yields a fresh default
        /// CurrencyEditorProperties instead of null.
        /// </summary>
        private CurrencyEditorProperties GetProperties()
        {
            return (this.Control.Parent.ControlProperties as CurrencyEditorProperties)
                ?? new CurrencyEditorProperties();
        }
    }
}
