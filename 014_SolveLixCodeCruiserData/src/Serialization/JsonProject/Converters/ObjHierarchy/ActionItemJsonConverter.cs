/*
 * Reads and writes the ActionItem hierarchy as plain JSON objects. Reading buffers the value into
 * a JsonDocument and picks the concrete type from its shape: an "actions" property means
 * ActionGroup, and otherwise the "type" property names an ActionType. Writing switches on the
 * runtime type and serializes the concrete class. It does so with options from which both action
 * item converters have been removed.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy
{
	internal sealed class ActionItemJsonConverter : JsonConverter<ActionItem?>
	{
		/// <summary>
		/// Copies the options so the caller's instance is left unchanged, then drops every
		/// ActionItemJsonConverter and ActionItemContractJsonConverter; walking from the end keeps
		/// RemoveAt from shifting entries not yet visited.
		/// </summary>
		private static JsonSerializerOptions WithoutRecursiveActionItemConverters(JsonSerializerOptions source)
		{
			var resultOptions = new JsonSerializerOptions(source);
			for (var index = resultOptions.Converters.Count - 1; index >= 0; index--)
			{
				var converter = resultOptions.Converters[index];
				if (converter is ActionItemJsonConverter or ActionItemContractJsonConverter)
					resultOptions.Converters.RemoveAt(index);
			}

			return resultOptions;
		}

		/// <summary>
		/// Single shared instance; the private constructor below leaves this the only way to get
		/// one, and ActionItemContractJsonConverter delegates to it.
		/// </summary>
		public static readonly ActionItemJsonConverter Instance = new ActionItemJsonConverter();

		private ActionItemJsonConverter()
		{
		}

		public override ActionItem? Read(
			ref Utf8JsonReader reader,
			Type typeToConvert,
			JsonSerializerOptions options)
		{
			if (reader.TokenType == JsonTokenType.Null)
				return null;

			// ParseValue consumes the whole value and leaves the reader on its last token, as the
			// serializer requires of a converter; the document is disposed when Read returns.
			using var jsonDoc = JsonDocument.ParseValue(ref reader);
			var jsonElement = jsonDoc.RootElement;

			ActionItem result;
			// "actions" is checked first, so an object carrying both "actions" and "type" reads as
			// ActionGroup; the property lookup is case-sensitive.
			if (jsonElement.TryGetProperty("actions", out var actionsElement))
				result = JsonSerializer.Deserialize<ActionGroup>(jsonDoc, options);
			else if (jsonElement.TryGetProperty("type", out var typeElement))
			{
				var typeString = typeElement.GetString();
				// The type name matches case-insensitively, so "refresh" and "Refresh" both give
				// ActionType.Refresh; a null value or an unknown name raises JsonException.
				if (!Enum.TryParse(typeString, ignoreCase: true, out ActionType type))
					throw new JsonException($"Cannot parse ActionType type '{typeString}'");

				// WizardCreateNew, WizardEdit and WizardView all load as WizardAction.
				// CreateNewFromScreensGroup and None cannot be read and throw.
				result = type switch
				{
					ActionType.WizardView => JsonSerializer.Deserialize<WizardAction>(jsonDoc, options),
					ActionType.WizardCreateNew => JsonSerializer.Deserialize<WizardAction>(jsonDoc, options),
					ActionType.WizardEdit => JsonSerializer.Deserialize<WizardAction>(jsonDoc, options),
					ActionType.DeleteEntity => JsonSerializer.Deserialize<DeleteEntityAction>(jsonDoc, options),
					ActionType.Refresh => JsonSerializer.Deserialize<RefreshAction>(jsonDoc, options),
					ActionType.OpenReports => JsonSerializer.Deserialize<OpenReportsAction>(jsonDoc, options),
					ActionType.Report => JsonSerializer.Deserialize<ReportAction>(jsonDoc, options),
					ActionType.ChangeStatus => JsonSerializer.Deserialize<ChangeStatusAction>(jsonDoc, options),
					ActionType.CustomClient => JsonSerializer.Deserialize<CustomClientAction>(jsonDoc, options),
					ActionType.CustomServer => JsonSerializer.Deserialize<CustomServerAction>(jsonDoc, options),
					ActionType.CreateNewFromScreensGroup => throw new NotSupportedException(
						$"Not supported by JSON serialization {ActionType.CreateNewFromScreensGroup:G} action"),
					ActionType.None => throw new ArgumentOutOfRangeException(),
					_ => throw new ArgumentOutOfRangeException()
				};
			}
			else throw new JsonException("Cannot parse ActionType type. Missed property 'type'");

			return result;
		}

		public override void Write(
			Utf8JsonWriter writer,
			ActionItem? value,
			JsonSerializerOptions options)
		{
			if (value is null)
			{
				writer.WriteNullValue();
				return;
			}

			// A fresh copy of the options is built on each non-null write.
			var optionsWithoutSelf = WithoutRecursiveActionItemConverters(options);
			switch (value)
			{
				case ActionGroup actionGroup:
					JsonSerializer.Serialize(writer, actionGroup, optionsWithoutSelf);
					return;
				case ChangeStatusAction changeStatusAction:
					JsonSerializer.Serialize(writer, changeStatusAction, optionsWithoutSelf);
					return;
				case CustomClientAction customClientAction:
					JsonSerializer.Serialize(writer, customClientAction, optionsWithoutSelf);
					return;
				case CustomServerAction customServerAction:
					JsonSerializer.Serialize(writer, customServerAction, optionsWithoutSelf);
					return;
				case DeleteEntityAction deleteEntityAction:
					JsonSerializer.Serialize(writer, deleteEntityAction, optionsWithoutSelf);
					return;
				case OpenReportsAction openReportsAction:
					JsonSerializer.Serialize(writer, openReportsAction, optionsWithoutSelf);
					return;
				case RefreshAction refreshAction:
					JsonSerializer.Serialize(writer, refreshAction, optionsWithoutSelf);
					return;
				case ReportAction reportAction:
					JsonSerializer.Serialize(writer, reportAction, optionsWithoutSelf);
					return;
				case WizardAction wizardAction:
					JsonSerializer.Serialize(writer, wizardAction, optionsWithoutSelf);
					return;
				// Any ActionItem subtype not listed above is rejected rather than written.
				default: throw new ArgumentOutOfRangeException(nameof(value));
			}
		}
	}
}
