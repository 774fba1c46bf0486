/*
 * Holds comment text as a JSON item; the text stays changeable.
 */
namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
	public class JsonComment : IJsonItem
	{
		public JsonComment(string text)
		{
			Text = text;
		}

		public string Text { get; set; }
	}
}
