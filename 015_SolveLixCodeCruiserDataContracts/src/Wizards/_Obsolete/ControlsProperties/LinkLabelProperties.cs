/*
 * Holds the filter text and title of a link label control. JsonIgnore with Never on both
 * properties makes sure they are written even under options that skip null values. Clone copies
 * both strings into a new instance.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public class LinkLabelProperties: ControlProperties
    {
        private string? FFilter;
        private string? FTitle;

        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public string? Filter
        {
            get => FFilter;
            set => FFilter = value;
        }

        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public string? Title
        {
            get
            {
                return FTitle;
            }
            set
            {
                FTitle = value;
            }
        }

        public override ControlProperties Clone()
        {
            return new LinkLabelProperties {
                Filter=Filter,
                Title=Title
                };
        }
    }
}
