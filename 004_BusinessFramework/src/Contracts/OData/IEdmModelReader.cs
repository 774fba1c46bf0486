using Microsoft.OData.Edm;

namespace BusinessFramework.Contracts.OData
{
	/// <summary> Интерфейс конвертера Edm модели </summary>
	public interface IEdmModelReader
	{
		/// <summary>  Получение Edm модели </summary>
		IEdmModel ReadModel();
	}
}
