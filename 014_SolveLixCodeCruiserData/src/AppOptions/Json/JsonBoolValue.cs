/*
 * Wraps a boolean as a JSON value, returned boxed through GetValue.
 */
namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
	public sealed class JsonBoolValue : JsonValue
	{
		public JsonBoolValue(bool value)
		{
			Value = value;
		}

		public bool Value { get; }

		protected override object GetValue()
		{
			return Value;
		}
	}
}
