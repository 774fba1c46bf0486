/*
 * Formats numbers as dollar amounts using a process-wide default chosen through the static
 * DefaultCurrencyFormat property. The setter maps the names Precise, Dollars, Hundreds, Thousands
 * and Millions to fixed patterns and treats any other text as a custom .NET numeric format. Every
 * CurrencyFormatProvider instance hands out its own formatter, but all of them read the same
 * static default.
 */
using System;

namespace BusinessFramework.Client.Contracts.Utils.Formatting
{
	public class CurrencyFormatProvider : IFormatProvider
	{
		private static string _defaultCurrencyFormat;
		private static DefinedCurrencyFormat? _defaultDefinedFormat;

		public static string DefaultCurrencyFormat
		{
			get { return _defaultCurrencyFormat; }
			set
			{
				_defaultCurrencyFormat = value;
				// Custom is the fallback, so setting "C2" makes the formatter apply "C2" itself,
				// because GetFormat returns null for Custom.
				_defaultDefinedFormat = DefinedCurrencyFormat.Custom;
				if (_defaultCurrencyFormat == "Precise")
					_defaultDefinedFormat = DefinedCurrencyFormat.Precise;
				else if (_defaultCurrencyFormat == "Dollars")
					_defaultDefinedFormat = DefinedCurrencyFormat.Dollars;
				else if (_defaultCurrencyFormat == "Hundreds")
					_defaultDefinedFormat = DefinedCurrencyFormat.Hundreds;
				else if (_defaultCurrencyFormat == "Thousands")
					_defaultDefinedFormat = DefinedCurrencyFormat.Thousands;
				else if (_defaultCurrencyFormat == "Millions")
					_defaultDefinedFormat = DefinedCurrencyFormat.Millions;
			}
		}

		public static string GetFormat(DefinedCurrencyFormat definedCurrencyFormat)
		{
			switch (definedCurrencyFormat)
			{
				case DefinedCurrencyFormat.Precise:
					return "$ ###,###,##0.00";
				case DefinedCurrencyFormat.Dollars:
					return "$ ###,###,##0";
				case DefinedCurrencyFormat.Hundreds:
					return "$ ###,###,##0 H";
				case DefinedCurrencyFormat.Thousands:
					return "$ ###,###,##0 K";
				case DefinedCurrencyFormat.Millions:
					return "$ ###,###,##0 M";
				case DefinedCurrencyFormat.Custom:
				default:
					return null;
			}
		}

		private class DefaultCurrencyFormatter : ICustomFormatter
		{
			public string Format(string format, object arg, IFormatProvider formatProvider)
			{
				if (arg == null) return null;
				// An explicit format from the caller wins; the default applies only when none was
				// given.
				if (string.IsNullOrEmpty(format))
					if (_defaultDefinedFormat != null)
					{
						// Scaled formats divide the whole-number value and drop the remainder:
						// 1,234,567 under Thousands becomes 1234 and prints as $ 1,234 K.
						long? idv = null;
						format = GetFormat(_defaultDefinedFormat.Value) ?? DefaultCurrencyFormat;
						switch (_defaultDefinedFormat.Value)
						{
							case DefinedCurrencyFormat.Hundreds:
								idv = Convert.ToInt64(arg)/100;
								break;
							case DefinedCurrencyFormat.Thousands:
								idv = Convert.ToInt64(arg)/1000;
								break;
							case DefinedCurrencyFormat.Millions:
								idv = Convert.ToInt64(arg)/1000000;
								break;
						}
						if (idv != null)
							arg = idv.Value;
					}
					else if (!string.IsNullOrEmpty(DefaultCurrencyFormat))
						format = DefaultCurrencyFormat;
				// Only int, float, long, double and decimal take the pattern; any other type, or a
				// missing format, falls back to Convert.ToString.
				if (!string.IsNullOrEmpty(format))
				{
					if (arg is int)
						return ((int)arg).ToString(format);
					if (arg is float)
						return ((float)arg).ToString(format);
					if (arg is long)
						return ((long)arg).ToString(format);
					if (arg is double)
						return ((double)arg).ToString(format);
					if (arg is decimal)
						return ((decimal)arg).ToString(format);
				}
				return Convert.ToString(arg);
			}
		}

		private readonly DefaultCurrencyFormatter _formatter = new DefaultCurrencyFormatter();

		/// <summary>
		/// The requested type is not checked; this formatter is returned for any request.
		/// </summary>
		public object GetFormat(Type formatType)
		{
			return _formatter;
		}

		public static readonly CurrencyFormatProvider DefaultInstance = new CurrencyFormatProvider();
	}
}
