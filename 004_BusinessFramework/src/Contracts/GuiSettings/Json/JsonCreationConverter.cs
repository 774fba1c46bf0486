/*
 * Lets a subclass pick the concrete object for a JSON value by inspecting the loaded JObject. The
 * serializer then fills that object's members from the same JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace BusinessFramework.Contracts.GuiSettings.Json
{
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        protected abstract T Create(Type objectType, JObject jObject);

        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);


            var target = Create(objectType, jObject);

            // Populate reads from a fresh reader over the JObject, because JObject.Load has
            // already consumed the original reader.
            serializer.Populate(jObject.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing through this converter always throws, so it is for deserialization only.
            throw new NotSupportedException("This converter implements only ReadJson");
        }
    }

}
