using System.Linq;

namespace BusinessFramework.Contracts;

/// <summary>
/// Text searched in the given fields (all shown fields when none are given).
/// </summary>
public sealed class QuickFilter
{
	public string SearchString { get; set; }

	public string[] Fields { get; set; }

	/// <summary>
	/// The filter as an OData expression: the fields containing the text, any case; the bare text
	/// when no fields are given.
	/// </summary>
	public override string ToString()
	{
		var text = (SearchString ?? string.Empty).Replace("'", "''");
		if (Fields == null || Fields.Length == 0)
			return text;
		return string.Join(" or ", Fields.Select(f => $"contains(tolower({f}),'{text.ToLowerInvariant()}')"));
	}
}
