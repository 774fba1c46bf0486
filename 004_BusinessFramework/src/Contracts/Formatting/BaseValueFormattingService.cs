/*
 * Base for formatting services. Subclasses supply Formats, which are indexed by Key on the first
 * Get, so later changes to the collection are not seen. Get returns null for unknown keys.
 * Duplicate keys make ToDictionary throw on that first Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessFramework.Contracts.Formatting;

public abstract class BaseValueFormattingService : IValueFormattingService
{
	private readonly Lazy<Dictionary<int, ValueFormatting>> _formatDict;

	protected BaseValueFormattingService()
	{
		_formatDict = new Lazy<Dictionary<int, ValueFormatting>>(() => Formats.ToDictionary(f => f.Key));
	}

	public abstract IReadOnlyCollection<ValueFormatting> Formats { get; }

	public ValueFormatting Get(int key)
	{
		_formatDict.Value.TryGetValue(key, out var format);
		return format;
	}
}
