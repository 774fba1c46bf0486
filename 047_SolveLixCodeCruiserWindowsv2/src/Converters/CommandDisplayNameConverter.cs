using System;
using System.Windows.Data;
using SolveLix.CodeCruiser.Windows.v2.Properties;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	/// <summary>
	/// The text of a command's menu item: the string this assembly's resources keep under the
	/// command's name (as the dialog commands take theirs), else the command's own display name.
	/// </summary>
	[ValueConversion(typeof(ICustomCommand), typeof(string))]
	internal class CommandDisplayNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value is ICustomCommand command
				? Resources.ResourceManager.GetString(command.Name, Resources.Culture) ?? command.DisplayName
				: null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}
	}
}
