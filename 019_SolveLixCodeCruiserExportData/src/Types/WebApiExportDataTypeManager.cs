/*
 * Declares a sealed Web API export type manager that adds no behaviour, passing its data type
 * manager and common usings unchanged to the CLR export base class.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    public sealed class WebApiExportDataTypeManager : ClrExportDataTypeManager
    {
        public WebApiExportDataTypeManager(IDataTypeManager manager, ICommonUsings usings) :
            base(manager, usings)
        {
        }
    }
}
