/*
 * Holds the display format of a date-time editor control. JsonIgnore with Never makes sure the
 * format is written even under options that skip default values, and Clone copies only that
 * format.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public class DateTimeEditorProperties : ControlProperties
    {
        private DateTimeEditorFormat FFormat;

        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public DateTimeEditorFormat Format
        {
            get => FFormat;
            set => FFormat = value;
        }

        public override ControlProperties Clone()
        {
            return new DateTimeEditorProperties {
                Format = Format
            };
        }
    }
}
