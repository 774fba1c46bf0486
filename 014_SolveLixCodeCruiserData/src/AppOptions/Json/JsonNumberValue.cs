/*
 * Wraps a decimal as a JSON number with integer checks.
 */
namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
	public sealed class JsonNumberValue : JsonValue
	{
		public JsonNumberValue(decimal value)
		{
			Value = value;
		}

		public decimal Value { get; }

		/// <summary>
		/// For example, 7.0 % 1 is 0, so integer; 7.5 is not.
		/// </summary>
		public bool IsInteger => Value % 1 == 0;

		public long IntegerValue => (long) Value;

		protected override object GetValue()
		{
			return Value;
		}
	}
}
