/*
 * Exposes a global context's data for export, and answers through a type manager whether it has
 * entity properties.
 */
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Contexts
{
	public interface IGlobalContextExport : IInterfaceExport
	{
		GlobalContext Data { get; }
		bool HasEntityProperties(IDataTypeManager typeManager);
	}
}
