/*
 * Loads the "Ai" section of a user JSON settings file onto an AiServiceOptions instance and writes
 * selected keys back into it. Reading parses the file once, then applies each known key through
 * small helpers that skip keys that are missing or of the wrong type, so the options keep their
 * earlier values. Writes share one read-modify-write routine that keeps all other keys in the
 * file. Any file or parse error is swallowed: loading stops at the failing step, and values
 * applied before it stay set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>Read/write the Ai section of the user appsettings file.</summary>
internal static class AiSettingsFileStore
{
	public static void ApplyFromUserFile(AiServiceOptions options, string userAppsettingsPath)
	{
		try
		{
			if (!File.Exists(userAppsettingsPath))
				return;
			// AsObject throws when "Ai" is not an object, and the catch then ends loading with
			// nothing applied.
			var root = JsonNode.Parse(File.ReadAllText(userAppsettingsPath))?["Ai"]?.AsObject();
			if (root == null)
				return;

			ApplyString(root, "Provider", value => options.Provider = value);
			ApplyString(root, "ProviderProfileId", value => options.ProviderProfileId =
				AiProviderCatalog.NormalizeProfileId(value));
			ApplyString(root, "Model", value => options.Model = value);
			// For these optional keys a blank string becomes null, while Provider and Model keep a
			// blank value as written.
			ApplyString(root, "Endpoint", value => options.Endpoint = string.IsNullOrWhiteSpace(value) ? null : value);
			ApplyString(root, "CustomApiKey", value => options.CustomApiKey = string.IsNullOrWhiteSpace(value) ? null : value);
			ApplyString(root, "ApiVersion", value => options.ApiVersion = string.IsNullOrWhiteSpace(value) ? null : value);
			ApplyString(root, "SystemPrompt", value => options.SystemPrompt = string.IsNullOrWhiteSpace(value) ? null : value);
			ApplyString(root, "NewProjectRoot", value => options.NewProjectRoot = string.IsNullOrWhiteSpace(value) ? null : value);

			if (root.TryGetPropertyValue("EnabledModels", out var enabledNode) &&
			    enabledNode is JsonArray enabledArray)
			{
				// The whole list is replaced. Null and blank entries are dropped, and duplicates
				// are removed ignoring case with the first one kept, so ["gpt", " GPT ", ""]
				// becomes ["gpt"]. A non-string entry makes GetValue throw, which ends loading.
				options.EnabledModels = enabledArray
					.Select(x => x?.GetValue<string>())
					.Where(x => !string.IsNullOrWhiteSpace(x))
					.Select(x => x!.Trim())
					.Distinct(StringComparer.OrdinalIgnoreCase)
					.ToList();
			}

			// Normalizes again so the profile id is normalized even when the file has no
			// ProviderProfileId key.
			options.ProviderProfileId = AiProviderCatalog.NormalizeProfileId(options.ProviderProfileId);

			if (root.TryGetPropertyValue("GenerationFeatures", out var genNode) &&
			    genNode is JsonObject genObj)
			{
				ApplyBool(genObj, "Audit", value => options.GenerateAudit = value);
				ApplyBool(genObj, "Dashboards", value => options.GenerateDashboards = value);
				ApplyBool(genObj, "StatusEnums", value => options.GenerateStatusEnums = value);
				ApplyBool(genObj, "Charts", value => options.GenerateCharts = value);
				ApplyBool(genObj, "Enums", value => options.GenerateEnums = value);
			}

			// ToString lets both 4096 and "4096" parse; zero or a negative value keeps the earlier
			// MaxTokens.
			if (root.TryGetPropertyValue("MaxTokens", out var maxTokensNode) &&
			    maxTokensNode is not null &&
			    int.TryParse(maxTokensNode.ToString(), out var max) &&
			    max > 0)
			{
				options.MaxTokens = max;
			}

			ApplyInt(root, "MaxToolRounds", value => options.MaxToolRounds = value);
			ApplyInt(root, "MaxToolContextChars", value => options.MaxToolContextChars = value);
			ApplyInt(root, "MaxRoundContextChars", value => options.MaxRoundContextChars = value);
			ApplyInt(root, "MaxContextChars", value => options.MaxContextChars = value);
			ApplyInt(root, "MaxHistoryMessages", value => options.MaxHistoryMessages = value);
			ApplyInt(root, "MaxHistoryMessageChars", value => options.MaxHistoryMessageChars = value);

			// Parsing uses the invariant culture, so "0.7" reads the same in every locale. No
			// range is enforced.
			if (root.TryGetPropertyValue("Creativity", out var creativityNode) &&
			    creativityNode is not null &&
			    decimal.TryParse(creativityNode.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var cre))
			{
				options.Creativity = cre;
			}
		}
		catch
		{
			// optional
		}
	}

	public static string? TryReadNewProjectRoot(string userAppsettingsPath)
	{
		try
		{
			if (!File.Exists(userAppsettingsPath))
				return null;
			var json = JsonNode.Parse(File.ReadAllText(userAppsettingsPath))?["Ai"]?.AsObject();
			// Unlike ApplyString, this trims the path and needs no options instance.
			if (json?.TryGetPropertyValue("NewProjectRoot", out var node) == true &&
			    node is JsonValue value &&
			    value.TryGetValue<string>(out var path) &&
			    !string.IsNullOrWhiteSpace(path))
			{
				return path.Trim();
			}
		}
		catch
		{
		}
		return null;
	}

	public static void SaveNewProjectRoot(string userAppsettingsPath, string folderPath) =>
		UpdateAiSection(userAppsettingsPath, ai =>
		{
			// A blank folder removes the key rather than storing an empty path.
			if (string.IsNullOrWhiteSpace(folderPath))
				ai.Remove("NewProjectRoot");
			else
				ai["NewProjectRoot"] = folderPath.Trim();
		});

	/// <summary>
	/// Writes the chosen model and the enabled models into the Ai section; the rest of the file is
	/// kept. A blank model removes the key, so readers fall back to the appsettings default.
	/// </summary>
	public static void SaveModels(string userAppsettingsPath, string? model, IEnumerable<string> enabledModels) =>
		UpdateAiSection(userAppsettingsPath, ai =>
		{
			if (string.IsNullOrWhiteSpace(model))
				ai.Remove("Model");
			else
				ai["Model"] = model.Trim();
			// Models are written as given, with no trimming or de-duplication, and replace the
			// previous array.
			ai["EnabledModels"] = new JsonArray(enabledModels.Select(x => (JsonNode?)JsonValue.Create(x)).ToArray());
		});

	private static void UpdateAiSection(string userAppsettingsPath, Action<JsonObject> update)
	{
		try
		{
			JsonObject root;
			if (File.Exists(userAppsettingsPath))
			{
				// A file holding JSON null starts from an empty object. A root that is not an
				// object throws, and the write is skipped.
				root = JsonNode.Parse(File.ReadAllText(userAppsettingsPath))?.AsObject() ?? new JsonObject();
			}
			else
			{
				root = new JsonObject();
				// The folder is created only when the file is missing, so that WriteAllText below
				// has somewhere to write.
				Directory.CreateDirectory(Path.GetDirectoryName(userAppsettingsPath)!);
			}

			var ai = root["Ai"] as JsonObject ?? new JsonObject();
			update(ai);
			// Assigning back is needed when a fresh Ai object was created above.
			root["Ai"] = ai;
			// Writes compact JSON, so the file's earlier indentation is not kept.
			File.WriteAllText(userAppsettingsPath, root.ToJsonString());
		}
		catch
		{
			// optional
		}
	}

	private static void ApplyBool(JsonObject obj, string propertyName, Action<bool> apply)
	{
		if (!obj.TryGetPropertyValue(propertyName, out var node) || node is null)
			return;
		if (node is JsonValue value && value.TryGetValue<bool>(out var flag))
		{
			apply(flag);
			return;
		}
		// This fallback also accepts string values such as "true" or "False".
		if (bool.TryParse(node.ToString(), out flag))
			apply(flag);
	}

	private static void ApplyInt(JsonObject ai, string propertyName, Action<int> apply)
	{
		if (!ai.TryGetPropertyValue(propertyName, out var node) || node is null)
			return;
		// Non-numeric, fractional, zero or negative values are ignored, so the option keeps its
		// earlier value.
		if (!int.TryParse(node.ToString(), out var value) || value <= 0)
			return;
		apply(value);
	}

	private static void ApplyString(JsonObject ai, string propertyName, Action<string> apply)
	{
		if (!ai.TryGetPropertyValue(propertyName, out var node) || node is not JsonValue value)
			return;
		// Numbers and booleans are not strings here, so they are skipped.
		if (value.TryGetValue<string>(out var s))
			apply(s);
	}
}
