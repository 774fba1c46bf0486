/*
 * The attribute points an enum at this factory, which builds a JsonEnumConverterInner for that
 * enum type with the current serializer options; the converter then keeps their naming policy
 * fixed.
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.Serialization
{
	public class JsonGuiSettingsEnumTypeConverter : JsonConverterFactory
	{
		public override bool CanConvert(Type typeToConvert) 
		{
			return typeToConvert.IsEnum;
		}

		public override JsonConverter? CreateConverter(Type type, JsonSerializerOptions options)
		{
			// Closes the generic converter over the requested enum and calls its public
			// constructor that takes the options.
			return (JsonConverter?)Activator.CreateInstance(typeof(JsonEnumConverterInner<>).MakeGenericType(type)
					, BindingFlags.Instance | BindingFlags.Public,
					binder: null,
					args: [ options ],
					culture: null);
		}
	}

	[AttributeUsage(AttributeTargets.Enum)]
	public class JsonGuiSettingsEnumTypeConverterAttribute : JsonConverterAttribute
	{
		public JsonGuiSettingsEnumTypeConverterAttribute() : base(typeof(JsonGuiSettingsEnumTypeConverter))
		{
		}
	}

}
