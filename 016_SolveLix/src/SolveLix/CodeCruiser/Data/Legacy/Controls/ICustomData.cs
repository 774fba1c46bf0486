/*
 * Per-control custom data: a namespace lookup by module, an init flag, and a code-generator
 * factory.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;

    public interface ICustomData
    {
        string GetNamespace(string moduleName);
        bool NeedInit { get; }
        ICustomDataCode GetCode(IExportDataTypeManager typesManager);
    }
}
