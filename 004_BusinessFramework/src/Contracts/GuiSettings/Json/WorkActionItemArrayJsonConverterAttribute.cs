/*
 * Attribute that puts a converter on a work action item array property; the nested converter
 * handles only the array brackets and hands every element to a shared WorkActionItemJsonConverter,
 * both when reading and when writing.
 */
using BusinessFramework.Contracts.GuiSettings.Actions;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Json
{
	/// <summary>
	/// Reads and writes an array of work action items, each by its "type".
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class WorkActionItemArrayJsonConverterAttribute : JsonConverterAttribute
	{
		public WorkActionItemArrayJsonConverterAttribute() : base(typeof(WorkActionItemArrayJsonConverter))
		{
		}

		private sealed class WorkActionItemArrayJsonConverter : JsonConverter<WorkActionItem[]>
		{
			private static readonly WorkActionItemJsonConverter ItemConverter = new WorkActionItemJsonConverter();

			public override WorkActionItem[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				if (reader.TokenType == JsonTokenType.Null)
					return null;
				if (reader.TokenType != JsonTokenType.StartArray)
					throw new JsonException("Array of work action items expected");

				var items = new List<WorkActionItem>();
				// Each Read moves onto the next element's first token, which the item converter
				// consumes; it must leave the reader on that element's last token, and the loop
				// ends at the closing bracket or at the end of input.
				while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
				{
					items.Add(ItemConverter.Read(ref reader, typeof(WorkActionItem), options));
				}
				// An empty JSON array gives an empty array; only a JSON null gives null.
				return items.ToArray();
			}

			public override void Write(Utf8JsonWriter writer, WorkActionItem[] value, JsonSerializerOptions options)
			{
				writer.WriteStartArray();
				foreach (var item in value)
				{
					ItemConverter.Write(writer, item, options);
				}
				writer.WriteEndArray();
			}
		}
	}
}
