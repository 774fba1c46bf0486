/*
 * Turns a syntax name into an AvalonEdit highlighting definition loaded from an embedded XSHD
 * resource. Each definition is cached in a static dictionary shared by all instances, so a syntax
 * is normally parsed only once per process.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Xml;
using SolveLix.Common.Resources;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using IValueConverter = System.Windows.Data.IValueConverter;
using ValueConversion = System.Windows.Data.ValueConversionAttribute;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(string), typeof(IHighlightingDefinition))]
	internal class StringToAvalonHighlightingDefinitionConverter : IValueConverter
	{
		private static readonly ConcurrentDictionary<string, IHighlightingDefinition> _definitions =
			new ConcurrentDictionary<string, IHighlightingDefinition>();

		/// <summary>
		/// Resource files are looked up under this name prefix in the executing assembly.
		/// </summary>
		private static readonly ResourceFileExtractor _fileExtractor =
			new ResourceFileExtractor(Assembly.GetExecutingAssembly(), ".Resources.AvalonEditHighlighting.");

		private static IHighlightingDefinition GetHighlighting(string syntaxName)
		{
			// For example, the syntax name "CSharp" reads the resource file "CSharp.xml".
			var fileName = syntaxName + ".xml";

			using (var xmlReader = new XmlTextReader(_fileExtractor.ReadFileFromResToStream(fileName, false)))
			{
				return HighlightingLoader.Load(xmlReader, HighlightingManager.Instance);
			}
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var syntaxName = value as string;

			if (string.IsNullOrEmpty(syntaxName))
				return null;

			// Keys use the default ordinal string comparison, so names that differ only in case
			// are loaded separately. Under concurrent first use, GetOrAdd may run GetHighlighting
			// more than once but stores a single result.
			return _definitions.GetOrAdd(syntaxName, GetHighlighting);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

}
