/*
 * Login, password and preview flag held by an export module.
 */
namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public interface IExportModuleSettings
    {
        string Login { get; set; }
        string Password { get; set; }

        bool Preview { get; set; }
    }
}
