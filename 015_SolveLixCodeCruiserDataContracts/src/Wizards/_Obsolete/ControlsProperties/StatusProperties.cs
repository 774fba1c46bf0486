/*
 * Holds the name of a status control's status action, written to JSON as "statusAction"; Clone
 * copies that name into a new instance.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public sealed class StatusProperties : ControlProperties
    {
        [JsonPropertyName("statusAction")]
        public string? StatusActionName { get; set; }

        public override ControlProperties Clone()
        {
            return new StatusProperties {
                StatusActionName = StatusActionName
            };
        }
    }
}
