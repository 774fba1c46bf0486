/*
 * Specialises the shared wizard initialization export for the web Angular client under a
 * JavaScript format attribute, passing wizard, input converter and name unchanged to the base and
 * adding nothing.
 */
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.WinClient;
using SolveLix.Common.Data;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    [JavaScriptExportImportFormat]
    public sealed class WizardInitializationExport : Wizards.WizardInitializationExport
    {

        #region Constructors

        public WizardInitializationExport(Wizard wizard,Actions.Service.Inputs.IInputConverter inputConverter,string name):base(wizard,inputConverter,name)
        {

        }
        #endregion
    }
}
