/*
 * Declares a sealed WinClient variant of the shared wizard initialization export, marked with an
 * export/import format attribute and adding no behaviour of its own.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WinClient
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class WizardInitializationExport : Wizards.WizardInitializationExport
    {
        /// <summary>
        /// Nothing is checked here; both arguments go unchanged to the base constructor.
        /// </summary>
        public WizardInitializationExport(Wizard wizard, IInputConverter inputConverter) : base(wizard, inputConverter) { }
    }
}
