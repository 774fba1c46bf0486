/*
 * Supplies the system EDM model by reading SysEdmModel.xml through an extractor built with
 * ".OData.Sys.", and leaves all parsing to a ResourceEdmModelReader created once in the
 * constructor.
 */
using BusinessFramework.Contracts.Utils.Resources;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;

namespace BusinessFramework.Contracts.OData.Sys
{
	public sealed class SysEdmModelReader : IEdmModelReader
	{
		private readonly ResourceEdmModelReader _reader;

		public SysEdmModelReader()
		{
			_reader = new ResourceEdmModelReader(new ResourceFileExtractor(".OData.Sys."), "SysEdmModel.xml");
		}

		public IEdmModel ReadModel()
		{
			return _reader.ReadModel();
		}
	}
}
