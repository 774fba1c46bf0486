/*
 * Constant string keys Local and Remote for export modules.
 */
namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public static class ExportModuleKey
    {
        public const string Local = "Local";
        public const string Remote = "Remote";
    }
}
