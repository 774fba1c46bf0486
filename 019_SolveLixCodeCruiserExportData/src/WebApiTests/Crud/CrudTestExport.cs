/*
 * Exports one CRUD test per wizard, named by the wizard code name plus TestSuffix; for example,
 * "EditOrder" gives "EditOrderBaseTest".
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;


namespace SolveLix.CodeCruiser.Export.Data.WebApiTests.Crud
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class CrudTestExport : WizardBasedTestExport
    {
        public CrudTestExport(Wizard wizard)
        : base(wizard, $"{wizard.CodeName}{WebApiTestsExportConstants.TestSuffix}")
        {
        }
    }
}
