/*
 * Adapts the ActionItem converter to the IActionItem contract type, so members typed by the
 * interface read and write through the shared ActionItemJsonConverter.Instance.
 */
using System;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy
{
	/// <summary>
	/// Write casts to ActionItem, so an IActionItem implementation outside that hierarchy throws
	/// InvalidCastException before anything is written.
	/// </summary>
	internal sealed class ActionItemContractJsonConverter : JsonConverter<IActionItem?>
	{
		///<inheritdoc/>
		public override IActionItem? Read(
			ref Utf8JsonReader reader,
			Type typeToConvert,
			JsonSerializerOptions options) =>
			ActionItemJsonConverter.Instance.Read(ref reader, typeToConvert, options);

		///<inheritdoc/>
		public override void Write(
			Utf8JsonWriter writer,
			IActionItem? value,
			JsonSerializerOptions options) =>
			ActionItemJsonConverter.Instance.Write(writer, (ActionItem?)value, options);
	}
}
