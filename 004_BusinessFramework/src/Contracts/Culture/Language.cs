/*
 * Culture entry for a language: title, native description and locale. ToString leaves out the
 * description.
 */
namespace BusinessFramework.Contracts.Culture;

public struct Language
{
	public string Title { get; set; }
	public string NativeDescription { get; set; }
	public string Locale { get; set; }

	public override string ToString()
	{
		return $"Title: {Title}, Locale: {Locale}";
	}
}
