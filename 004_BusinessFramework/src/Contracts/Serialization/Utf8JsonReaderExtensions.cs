using System;
using System.Text.Json;

namespace BusinessFramework.Contracts.Serialization
{
	public static class Utf8JsonReaderExtensions
	{
		/// <summary>
		/// Looks in the object the reader stands at for a string property named <paramref name="name"/>
		/// (any case). The reader is a copy, so the caller's position does not move.
		/// </summary>
		public static bool TryGetStrFromCurrentObj(this Utf8JsonReader reader, string name, out string value, out string propertyName)
		{
			value = null;
			propertyName = null;
			if (reader.TokenType != JsonTokenType.StartObject)
				return false;

			var depth = reader.CurrentDepth;
			while (reader.Read() && reader.CurrentDepth > depth)
			{
				if (reader.TokenType != JsonTokenType.PropertyName)
					continue;

				var current = reader.GetString();
				reader.Read();
				if (string.Equals(current, name, StringComparison.OrdinalIgnoreCase) && reader.TokenType == JsonTokenType.String)
				{
					value = reader.GetString();
					propertyName = current;
					return true;
				}
				reader.Skip();
			}
			return false;
		}
	}
}
