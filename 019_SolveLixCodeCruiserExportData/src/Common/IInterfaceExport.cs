/*
 * Contract for export data type consumers that also expose an interface code name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Common
{
	public interface IInterfaceExport : IExportDataTypeConsumer
	{
		string InterfaceCodeName { get; }
	}
}
