using System.Xml;
using BusinessFramework.Contracts.Utils.Resources;

namespace SolveLix.CodeCruiser.Service.Contracts.OData
{
    /// <summary>
    /// Reads the EDM model of the service's OData endpoint from the embedded EdmModel.xml: one
    /// entity type and one entity set (named as the client type) per business object.
    /// </summary>
    public sealed class EdmModelReader : BusinessFramework.Contracts.OData.EdmModelReader
    {
        private static readonly ResourceFileExtractor Extractor = new ResourceFileExtractor(typeof(EdmModelReader).Assembly, ".OData.");

        protected override XmlReader GetXmlReader()
        {
            return XmlReader.Create(Extractor.ReadFileFromResToStream("EdmModel.xml", true));
        }
    }
}
