/*
 * Parses an EDM model from EDMX text held in memory by giving the base reader an XmlReader over
 * that string.
 */
using System.IO;
using System.Xml;

namespace BusinessFramework.Contracts.OData
{
	public sealed class StringEdmModelReader : EdmModelReader
	{
		private readonly string _edmxToParse;

		public StringEdmModelReader(string edmxToParse)
		{
			_edmxToParse = edmxToParse;
		}

		protected override XmlReader GetXmlReader()
		{
			return XmlReader.Create(new StringReader(_edmxToParse));
		}
	}
}
