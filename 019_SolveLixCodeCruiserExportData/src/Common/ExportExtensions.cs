/*
 * Gives a fluent way to wrap interface data in an InterfaceExport, whose constructor is internal
 * to this assembly.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Common
{
    public static class ExportExtensions
    {
        public static InterfaceExport<T> ToInterface<T>(this T data, bool serverSide = false) where T : IInterfaceExport => new InterfaceExport<T>(data);
    }
}
