/*
 * Reads polymorphic work-action items by first looking up their "type" string, then deserializing
 * the matching concrete class. Writing serializes each item by its runtime type.
 */
using BusinessFramework.Contracts.GuiSettings.Actions;
using BusinessFramework.Contracts.Serialization;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Json
{
	internal sealed class WorkActionItemJsonConverter : JsonConverter<WorkActionItem>
	{
		public override WorkActionItem Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			// A missing type, or text that does not parse, throws. Enum.TryParse is case-sensitive
			// and also accepts numeric strings, so "99" parses and ends in the default branch.
			if (!reader.TryGetStrFromCurrentObj("type", out var typeString, out _)
				|| !Enum.TryParse<WorkActionItemType>(typeString, out var type))
				throw new ArgumentOutOfRangeException($"Unknown or missing work action item type {typeString}");

			switch (type)
			{
				case WorkActionItemType.Group:
					return JsonSerializer.Deserialize<WorkActionGroup>(ref reader, options);
				case WorkActionItemType.Action:
					return JsonSerializer.Deserialize<WorkAction>(ref reader, options);
				case WorkActionItemType.Separator:
					// A separator has no data of its own, so the whole object is skipped to leave
					// the reader after it.
					reader.Skip();
					return new WorkActionSeparator();
				default:
					throw new ArgumentOutOfRangeException($"Unknown work action item type {typeString}");
			}

		}

		public override void Write(Utf8JsonWriter writer, WorkActionItem value, JsonSerializerOptions options)
		{
			// Casting to object makes the serializer use the runtime type, for example WorkAction.
			// This writes the derived class's properties, and the call does not come back to this
			// converter, which matches only WorkActionItem itself.
			JsonSerializer.Serialize(writer, (object)value, options);
		}
	}
}
