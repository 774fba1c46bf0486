using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.Common.Serialization
{
    /// <summary>
    /// Reads and writes a value declared as <typeparamref name="TInterface"/> as its concrete class
    /// <typeparamref name="TConcrete"/>, so deserialization produces the platform's own types.
    /// </summary>
    public sealed class ConcreteJsonConverter<TInterface, TConcrete> : JsonConverter<TInterface>
        where TConcrete : TInterface
    {
        public static readonly ConcreteJsonConverter<TInterface, TConcrete> Instance = new ConcreteJsonConverter<TInterface, TConcrete>();

        public override TInterface Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => JsonSerializer.Deserialize<TConcrete>(ref reader, options);

        public override void Write(Utf8JsonWriter writer, TInterface value, JsonSerializerOptions options)
            => JsonSerializer.Serialize(writer, (TConcrete)value, options);
    }
}
