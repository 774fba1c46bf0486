/*
 * Prints a TimeSpan as a 12-hour clock time by adding it to DateTime.MinValue and formatting it as
 * hh:mm tt with the invariant culture, so 13:30 gives 01:30 PM and whole days are dropped. Other
 * argument types yield null, and the caller's format string is ignored.
 */
using System;
using System.Globalization;

namespace BusinessFramework.Client.Contracts.Utils.Formatting
{
	public class TimespanFormatProvider : IFormatProvider
	{
		private class TimespanFormatter : ICustomFormatter
		{
			private static readonly DateTime BaseDate = DateTime.MinValue;

			public string Format(string format, object arg, IFormatProvider formatProvider)
			{
				var value = arg as TimeSpan?;

				if (!value.HasValue)
					return null;

				var d = BaseDate.Add(value.Value);

				return d.ToString("hh:mm tt", CultureInfo.InvariantCulture);
			}
		}


		private readonly TimespanFormatter _formatter = new TimespanFormatter();

		public object GetFormat(Type formatType)
		{
			return _formatter;
		}

		public static readonly TimespanFormatProvider Instance = new TimespanFormatProvider();
	}
}
