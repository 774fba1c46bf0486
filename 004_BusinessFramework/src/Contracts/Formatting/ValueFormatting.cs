/*
 * A named format string, looked up by its integer Key.
 */
namespace BusinessFramework.Contracts.Formatting;

public sealed class ValueFormatting
{
	public int Key { get; set; }
	public string Name { get; set; }
	public string DisplayName { get; set; }
	public string Format { get; set; }
}
