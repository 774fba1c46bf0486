/*
 * Named JsonObj entry whose optional description the converter writes as a '#' comment. Only the
 * name is fixed after creation, and a null Value is written as JSON null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
    public sealed class JsonProperty : IJsonItem
    {

        public static JsonProperty Create(string name, IJsonValue value, string description = null)
        {
            return new JsonProperty(name, value, description);
        }

        private JsonProperty(string name, IJsonValue value, string description)
        {
            Name = name;
            Value = value;
            Description = description;
        }

        public string Name { get; }
        public string Description { get; set; }

        public IJsonValue Value { get; set; }

    }
}
