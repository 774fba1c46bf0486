using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;

namespace BusinessFramework.Contracts.OData
{
	/// <summary>
	/// Локальное чтение файла с EDM-моделью
	/// </summary>
	public abstract class EdmModelReader : IEdmModelReader
	{
		protected abstract XmlReader GetXmlReader();

		/// <summary>
		/// Производит чтение модели EDM из локального ресурса
		/// </summary>
		/// <returns>Возвращает объект <see cref="IEdmModel"/> объектную модель ресурса EDM.</returns>
		/// <exception cref="Exception">Не удалось прочитать обязательный файл OData.</exception>
		public IEdmModel ReadModel()
		{
			// The reader is disposed whether parsing succeeds or throws.
			using (var xmlReader = GetXmlReader())
			{
				return ParseStreamAsCsdl(xmlReader);
			}
		}

		private static IEdmModel ParseStreamAsCsdl(XmlReader reader)
		{
			// Parse errors are discarded; failure surfaces only as the generic exception below.
			if (CsdlReader.TryParse(reader, out var edmModel, out IEnumerable<EdmError> errors))
			{
				return edmModel;
			}

			throw new Exception("Failed to read OData schema");
		}
	}
}
