/*
 * Maps a ConstantInputValue to a bare JSON scalar and back. Reading infers the data type from the
 * token kind alone, and writing picks a JSON form from the value's data type.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.Common.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters
{
	/// <summary>
	/// The <see cref="JsonConverter{T}"/> for <see cref="ConstantInputValue"/>.
	/// </summary>
	public sealed class RawConstantInputValueJsonConverter : JsonConverter<ConstantInputValue>
	{
		///<inheritdoc/>
		public override ConstantInputValue Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			=> reader.TokenType switch
			{
				JsonTokenType.False => new ConstantInputValue(StandardDataTypes.Bool, false),
				JsonTokenType.True => new ConstantInputValue(StandardDataTypes.Bool, true),
				JsonTokenType.String => new ConstantInputValue(StandardDataTypes.String, reader.GetString()),
				JsonTokenType.Number => new ConstantInputValue(StandardDataTypes.Decimal, reader.GetDecimal()),
				_ => throw new JsonException("Unknown token type")
			};

		///<inheritdoc/>
		public override void Write(Utf8JsonWriter writer, ConstantInputValue value, JsonSerializerOptions options)
		{
			// Bool and the four integer types are written as JSON booleans and numbers. The casts
			// unbox, so Value must hold exactly that CLR type, for example a boxed int for Int.
			// These integers read back as Decimal.
			if (value.Value is null)
				writer.WriteNullValue();
			else if (value.DataType == StandardDataTypes.Bool)
				writer.WriteBooleanValue((bool)value.Value);
			else if (value.DataType == StandardDataTypes.Byte)
				writer.WriteNumberValue((byte)value.Value);
			else if (value.DataType == StandardDataTypes.Short)
				writer.WriteNumberValue((short)value.Value);
			else if (value.DataType == StandardDataTypes.Int)
				writer.WriteNumberValue((int)value.Value);
			else if (value.DataType == StandardDataTypes.Long)
				writer.WriteNumberValue((long)value.Value);
			else
			{
				// Every other type, Decimal included, is converted to the String data type through
				// the type manager in the options' serialization context. It is written as a JSON
				// string, so it reads back with the String data type; a null conversion result
				// becomes JSON null.
				var serializationContext = options.GetSerializationContext<IDataTypesSerializationContext>();

				var converter = serializationContext.TypeManager.GetConverter(value.DataType, StandardDataTypes.String);
				var stringValue = converter.Convert(value.Value)?.ToString();
				writer.WriteStringValue(stringValue);
			}
		}
	}
}
