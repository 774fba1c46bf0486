/*
 * Holds the currency format of a currency editor control. JsonIgnore with Never makes sure the
 * format is written even under options that skip default values, and Clone copies only the format.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public sealed class CurrencyEditorProperties : ControlProperties
    {
        private CurrencyFormat FFormat;

        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public CurrencyFormat Format
        {
            get => FFormat;
            set => FFormat = value;
        }

        public override ControlProperties Clone()
        {
            return new CurrencyEditorProperties {
                Format = Format
            };
        }
    }
}
