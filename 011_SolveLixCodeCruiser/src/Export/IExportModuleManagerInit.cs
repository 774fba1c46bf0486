/*
 * Declares one operation that initializes export modules on an implementer.
 */
namespace SolveLix.CodeCruiser.Export
{
    public interface IExportModuleManagerInit
    {
        void InitializeModules();
    }
}
