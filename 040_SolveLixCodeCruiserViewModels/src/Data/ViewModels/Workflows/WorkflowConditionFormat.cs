/*
 * Converts workflow step conditions between three string forms (the word "always", a reference to
 * a context value, or a JSON filter of rules) and evaluates them against a name-to-string context.
 * DetectMode classifies a string, and Describe and Evaluate dispatch on that mode. ToFilterJson
 * and WriteLeafObject turn editor rules into JSON, and ParseFilterInto turns JSON back into rules.
 * Both sides must agree on one shape: a single leaf object, or an object holding one "and" or "or"
 * array of leaf objects. Evaluation walks the same shape recursively and tests each leaf with
 * Match.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

/// <summary>
/// Условие выполнения этапа — либо сравнением результата предыдущего этапа
/// (<c>agentResult.needsHumanReview</c>), либо фильтром по проверяемому объекту
/// (как в desktop CodeCruiserWorkflow: {"and": [ {"equal": {"ДеревоТехнологий.конечный": true}} ]})
/// </summary>
public static class WorkflowConditionFormat
{
	/// <summary>
	/// These codes must match the cases in Match and the null-valued set in WriteLeafObject; a leaf
	/// using any other code evaluates to false.
	/// </summary>
	public static readonly WorkflowConditionOperatorOption[] OperatorOptions =
	{
		new WorkflowConditionOperatorOption("equal", "равно"),
		new WorkflowConditionOperatorOption("not_equal", "не равно"),
		new WorkflowConditionOperatorOption("contain", "содержит"),
		new WorkflowConditionOperatorOption("not_contain", "не содержит"),
		new WorkflowConditionOperatorOption("start_with", "начинается с"),
		new WorkflowConditionOperatorOption("end_with", "заканчивается на"),
		new WorkflowConditionOperatorOption("greater", "больше"),
		new WorkflowConditionOperatorOption("greater_or_equal", "больше или равно"),
		new WorkflowConditionOperatorOption("less", "меньше"),
		new WorkflowConditionOperatorOption("less_or_equal", "меньше или равно"),
		new WorkflowConditionOperatorOption("is_null", "пусто (null)"),
		new WorkflowConditionOperatorOption("is_not_null", "не пусто"),
		new WorkflowConditionOperatorOption("is_empty", "пустая строка"),
		new WorkflowConditionOperatorOption("is_not_empty", "непустая строка")
	};

	public static readonly string[] Operators = OperatorOptions.Select(o => o.Code).ToArray();

	public static string OperatorDisplayName(string? code)
	{
		// A blank code is shown as the name of equal, and an unknown code is returned as is.
		if (string.IsNullOrWhiteSpace(code))
		{
			return "равно";
		}

		return OperatorOptions.FirstOrDefault(o => string.Equals(o.Code, code, StringComparison.OrdinalIgnoreCase))?.DisplayName ?? code;
	}

	/// <summary>
	/// Определить, чем задано условие: всегда / ссылка на результат / фильтр (JSON)
	/// </summary>
	public static WorkflowConditionMode DetectMode(string? condition)
	{
		// Null or blank input counts as always, so Evaluate returns true for it.
		var value = string.IsNullOrWhiteSpace(condition) ? "always" : condition.Trim();

		if (string.Equals(value, "always", StringComparison.OrdinalIgnoreCase))
		{
			return WorkflowConditionMode.Always;
		}

		// Only text starting with a brace or bracket is tried as JSON. A parse error or a
		// primitive root falls through to a reference. An array root is classed as Filter, which
		// then evaluates to false because EvaluateElement needs an object.
		if (value.StartsWith("{") || value.StartsWith("["))
		{
			try
			{
				using var document = JsonDocument.Parse(value);
				if (document.RootElement.ValueKind == JsonValueKind.Object ||
				    document.RootElement.ValueKind == JsonValueKind.Array)
				{
					return WorkflowConditionMode.Filter;
				}
			}
			catch (JsonException)
			{
				// не JSON — считаем ссылкой
			}
		}

		return WorkflowConditionMode.ResultRef;
	}

	public static string ToAlways() => "always";

	/// <summary>
	/// A blank reference defaults to agentResult.needsHumanReview; otherwise only surrounding
	/// spaces are removed.
	/// </summary>
	public static string ToResultRef(string? reference)
		=> string.IsNullOrWhiteSpace(reference) ? "agentResult.needsHumanReview" : reference.Trim();

	/// <summary>
	/// Собрать JSON-фильтр из списка правил:
	/// одно правило / группа #and / группа #or — как в CodeCruiserWorkflow
	/// </summary>
	public static string ToFilterJson(string groupOperator, IEnumerable<WorkflowConditionRule> rules)
	{
		// Rules with no member are dropped before counting, so blank editor rows never become
		// leaves with an empty property name.
		var list = (rules ?? Enumerable.Empty<WorkflowConditionRule>())
			.Where(r => !string.IsNullOrWhiteSpace(r.Member))
			.ToList() ?? new List<WorkflowConditionRule>();

		// With no usable rules the result is always, not an empty group.
		if (list.Count == 0)
		{
			return "always";
		}

		// A single rule is written as a bare leaf, e.g. {"Status":{"equal":"done"}}, which
		// ParseElement reads back through its final ParseLeaf call.
		if (list.Count == 1)
		{
			return SerializeLeaf(list[0]);
		}

		// Any group operator other than or, including null, becomes and.
		var groupName = string.Equals(groupOperator, "or", StringComparison.OrdinalIgnoreCase) ? "or" : "and";

		using var stream = new MemoryStream();
		// The writer is disposed in its own block so it flushes into the stream before the bytes
		// are read.
		using (var writer = new Utf8JsonWriter(stream))
		{
			writer.WriteStartObject();
			writer.WritePropertyName(groupName);
			writer.WriteStartArray();
			foreach (var rule in list)
			{
				WriteLeafObject(writer, rule);
			}
			writer.WriteEndArray();
			writer.WriteEndObject();
		}

		return Encoding.UTF8.GetString(stream.ToArray());
	}

	/// <summary>
	/// Разобрать JSON-фильтр в строки (для повторного открытия редактора)
	/// </summary>
	public static void ParseFilterInto(string condition, ObservableCollection<WorkflowConditionRule> target, out string groupOperator)
	{
		// Clearing the rows and resetting the group first means no stale rows or earlier or
		// survive a reparse.
		target.Clear();
		groupOperator = "and";

		if (string.IsNullOrWhiteSpace(condition))
		{
			return;
		}

		try
		{
			using var document = JsonDocument.Parse(condition);
			ParseElement(document.RootElement, target, ref groupOperator);
		}
		catch (JsonException)
		{
			// невалидный JSON — редактор останется с одной пустой строкой
		}

		// A parse that yields no rules, including invalid JSON, leaves one empty row. A blank
		// condition returns earlier and leaves the target empty.
		if (target.Count == 0)
		{
			target.Add(new WorkflowConditionRule());
		}
	}

	public static string Describe(string? condition)
	{
		var mode = DetectMode(condition);
		// For a reference, the untrimmed condition text is appended; a filter is rendered by
		// DescribeFilter.
		return mode switch
		{
			WorkflowConditionMode.Always => "Всегда",
			WorkflowConditionMode.ResultRef => "Ссылка: " + condition,
			WorkflowConditionMode.Filter => DescribeFilter(condition!),
			_ => condition ?? string.Empty
		};
	}

	/// <summary>
	/// Вычислить условие перехода/пропуска в planning-сценарии.
	/// Контекст: имя переменной/результата → значение (строкой).
	/// </summary>
	public static bool Evaluate(string? condition, IReadOnlyDictionary<string, string> context)
	{
		// Trace: null gives Always and true; "needsHumanReview" gives ResultRef; "{\"or\":[...]}"
		// gives Filter.
		var mode = DetectMode(condition);
		return mode switch
		{
			WorkflowConditionMode.Always => true,
			WorkflowConditionMode.ResultRef => EvaluateResultRef(condition!, context),
			WorkflowConditionMode.Filter => EvaluateFilter(condition!, context),
			_ => false
		};
	}

	private static bool EvaluateResultRef(string condition, IReadOnlyDictionary<string, string> context)
	{
		// agentResult.needsHumanReview, $#оценка.балл, цикл.индекс, needsHumanReview…
		var reference = condition.Trim();
		// The full reference is looked up first, then its last dot segment. If
		// "agentResult.needsHumanReview" is absent, the key "needsHumanReview" is tried, and if
		// neither exists the result is false.
		if (!context.TryGetValue(reference, out var raw))
		{
			// последний сегмент ссылки как имя переменной
			var dot = reference.LastIndexOf('.');
			var shortName = dot >= 0 ? reference.Substring(dot + 1) : reference;
			if (!context.TryGetValue(shortName, out raw))
			{
				return false;
			}
		}

		return IsTruthy(raw);
	}

	private static bool EvaluateFilter(string condition, IReadOnlyDictionary<string, string> context)
	{
		try
		{
			using var document = JsonDocument.Parse(condition);
			return EvaluateElement(document.RootElement, context);
		}
		catch (JsonException)
		{
			// Any JSON error makes the filter false.
			return false;
		}
	}

	private static bool EvaluateElement(JsonElement element, IReadOnlyDictionary<string, string> context)
	{
		// A non-object element, such as a string inside an array, is false: it fails an and group
		// and counts for nothing in an or group.
		if (element.ValueKind != JsonValueKind.Object)
		{
			return false;
		}

		// and is checked before or, so an object with both keys uses only and. An empty and array
		// is true and an empty or array is false.
		if (element.TryGetProperty("and", out var andArray) && andArray.ValueKind == JsonValueKind.Array)
		{
			return andArray.EnumerateArray().All(child => EvaluateElement(child, context));
		}

		if (element.TryGetProperty("or", out var orArray) && orArray.ValueKind == JsonValueKind.Array)
		{
			return orArray.EnumerateArray().Any(child => EvaluateElement(child, context));
		}

		// лист: { "Член.Пути": { "оператор": значение } }
		foreach (var prop in element.EnumerateObject())
		{
			if (prop.Value.ValueKind != JsonValueKind.Object)
			{
				continue;
			}

			// Only the first operator of the first object-valued property is tested; later
			// properties and operators are ignored.
			foreach (var op in prop.Value.EnumerateObject())
			{
				context.TryGetValue(prop.Name, out var actual);
				// A missing context key compares as an empty string, so {"x":{"is_null":null}} is
				// true when x is absent.
				actual ??= string.Empty;
				// JSON null stays null, and other values become text: 5 becomes "5" and true
				// becomes "True", which still equals a context value "true" because comparisons
				// ignore case.
				var expected = op.Value.ValueKind == JsonValueKind.Null ? null : op.Value.ToString();

				return Match(op.Name, actual, expected);
			}
		}

		return false;
	}

	/// <summary>
	/// The null and empty checks look only at the actual value and ignore expected. For actual " ",
	/// is_null is false while is_empty is true, because is_empty also counts whitespace.
	/// </summary>
	private static bool Match(string op, string actual, string? expected)
	{
		switch (op)
		{
			case "equal":
				return string.Equals(actual, expected ?? string.Empty, StringComparison.OrdinalIgnoreCase);
			case "not_equal":
				return !string.Equals(actual, expected ?? string.Empty, StringComparison.OrdinalIgnoreCase);
			case "contain":
				return actual.IndexOf(expected ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
			case "not_contain":
				return actual.IndexOf(expected ?? string.Empty, StringComparison.OrdinalIgnoreCase) < 0;
			case "start_with":
				return actual.StartsWith(expected ?? string.Empty, StringComparison.OrdinalIgnoreCase);
			case "end_with":
				return actual.EndsWith(expected ?? string.Empty, StringComparison.OrdinalIgnoreCase);
			case "greater":
				return Compare(actual, expected) > 0;
			case "greater_or_equal":
				return Compare(actual, expected) >= 0;
			case "less":
				return Compare(actual, expected) < 0;
			case "less_or_equal":
				return Compare(actual, expected) <= 0;
			case "is_null":
				return string.IsNullOrEmpty(actual);
			case "is_not_null":
				return !string.IsNullOrEmpty(actual);
			case "is_empty":
				return string.IsNullOrWhiteSpace(actual);
			case "is_not_empty":
				return !string.IsNullOrWhiteSpace(actual);
			default:
				return false;
		}
	}

	private static int Compare(string actual, string? expected)
	{
		// Numbers are compared numerically only when the actual value parses with the current culture
		// and the stored value parses in its JSON (invariant) form; otherwise the comparison is
		// textual, so "10" vs "9" parsed is 10 > 9, but "10" vs "abc" compares as text.
		if (double.TryParse(actual, out var a) && double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out var b))
		{
			return a.CompareTo(b);
		}

		return string.Compare(actual, expected ?? string.Empty, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Blank text, false, 0 and no (in any case) are false; any other text, e.g. "yes" or "2", is
	/// true.
	/// </summary>
	private static bool IsTruthy(string? value)
	{
		if (string.IsNullOrWhiteSpace(value))
		{
			return false;
		}

		return !string.Equals(value, "false", StringComparison.OrdinalIgnoreCase) &&
		       !string.Equals(value, "0", StringComparison.OrdinalIgnoreCase) &&
		       !string.Equals(value, "no", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Only one level of grouping is read: children of an and/or array are parsed as leaves, so a
	/// nested group adds no row.
	/// </summary>
	private static void ParseElement(JsonElement element, ObservableCollection<WorkflowConditionRule> target, ref string groupOperator)
	{
		if (element.ValueKind != JsonValueKind.Object)
		{
			return;
		}

		if (element.TryGetProperty("and", out var andArray) && andArray.ValueKind == JsonValueKind.Array)
		{
			groupOperator = "and";
			foreach (var child in andArray.EnumerateArray())
			{
				ParseLeaf(child, target);
			}

			return;
		}

		if (element.TryGetProperty("or", out var orArray) && orArray.ValueKind == JsonValueKind.Array)
		{
			groupOperator = "or";
			foreach (var child in orArray.EnumerateArray())
			{
				ParseLeaf(child, target);
			}

			return;
		}

		ParseLeaf(element, target);
	}

	private static void ParseLeaf(JsonElement element, ObservableCollection<WorkflowConditionRule> target)
	{
		if (element.ValueKind != JsonValueKind.Object)
		{
			return;
		}

		foreach (var prop in element.EnumerateObject())
		{
			// Group keys are skipped so a nested group is not taken for a member path.
			if (prop.Name is "and" or "or")
			{
				continue;
			}

			if (prop.Value.ValueKind != JsonValueKind.Object)
			{
				continue;
			}

			// Each leaf adds at most one row, from its first operator, matching what
			// EvaluateElement tests. A null value becomes an empty string.
			foreach (var op in prop.Value.EnumerateObject())
			{
				target.Add(new WorkflowConditionRule
				{
					Member = prop.Name,
					Operator = op.Name,
					Value = op.Value.ValueKind == JsonValueKind.Null ? string.Empty : op.Value.ToString()
				});
				return;
			}
		}
	}

	private static string DescribeFilter(string condition)
	{
		// The editor parser is reused here; when it adds its blank placeholder row, the Where
		// below drops it and the result is Фильтр (пусто).
		var rules = new ObservableCollection<WorkflowConditionRule>();
		ParseFilterInto(condition, rules, out var group);
		var parts = rules
			.Where(r => !string.IsNullOrWhiteSpace(r.Member))
			.Select(r => r.Summary)
			.ToArray();

		if (parts.Length == 0)
		{
			return "Фильтр (пусто)";
		}

		// For example, two rules in an or group join as "A OR B".
		return string.Join(" " + group.ToUpperInvariant() + " ", parts);
	}

	private static string SerializeLeaf(WorkflowConditionRule rule)
	{
		using var stream = new MemoryStream();
		using (var writer = new Utf8JsonWriter(stream))
		{
			WriteLeafObject(writer, rule);
		}

		return Encoding.UTF8.GetString(stream.ToArray());
	}

	private static void WriteLeafObject(Utf8JsonWriter writer, WorkflowConditionRule rule)
	{
		writer.WriteStartObject();
		writer.WritePropertyName(rule.Member);
		writer.WriteStartObject();
		writer.WritePropertyName(rule.Operator);

		// Null-check operators always store JSON null, whatever Value holds. Other values are
		// typed by trying bool, then long, then double (parsed with the current culture): "true"
		// becomes true, "42" becomes 42, and "abc" stays a string.
		if (rule.Operator is "is_null" or "is_not_null" or "is_empty" or "is_not_empty")
		{
			writer.WriteNullValue();
		}
		else if (bool.TryParse(rule.Value, out var b))
		{
			writer.WriteBooleanValue(b);
		}
		else if (long.TryParse(rule.Value, out var l))
		{
			writer.WriteNumberValue(l);
		}
		else if (double.TryParse(rule.Value, out var d))
		{
			writer.WriteNumberValue(d);
		}
		else
		{
			writer.WriteStringValue(rule.Value ?? string.Empty);
		}

		writer.WriteEndObject();
		writer.WriteEndObject();
	}
}
