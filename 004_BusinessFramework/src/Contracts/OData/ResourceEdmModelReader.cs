/*
 * Reads an EDM model from a file taken out of resources by a ResourceFileExtractor. The base
 * EdmModelReader disposes the XmlReader after parsing.
 */
using System.Xml;
using BusinessFramework.Contracts.Utils.Resources;

namespace BusinessFramework.Contracts.OData
{
	public sealed class ResourceEdmModelReader : EdmModelReader
	{
		private readonly ResourceFileExtractor _extractor;
		private readonly string _fileName;

		public ResourceEdmModelReader(ResourceFileExtractor extractor, string fileName)
		{
			_extractor = extractor;
			_fileName = fileName;
		}

		protected override XmlReader GetXmlReader()
		{
			return XmlReader.Create(_extractor.ReadFileFromResToStream(_fileName, true));
		}
	}
}
