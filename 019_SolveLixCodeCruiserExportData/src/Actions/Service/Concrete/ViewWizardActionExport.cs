/*
 * A view-wizard action export. It has the same entity-key inputs as the edit wizard (HasKey for
 * one or more, IsMultiKey for two or more). Its result is the Void type rather than a wrapped
 * model, because viewing returns no edited value.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public sealed class ViewWizardActionExport : WizardActionExport, IActionWithEntityKey
    {
        public ViewWizardActionExport(string name,
            IWizard wizard,
            UsedService wizardService,
            UsedService commonWizardService,
            InputDeclarations inputs,
            List<string> dependsOnBlocks)
            : base(name, wizard, wizardService, commonWizardService, inputs, dependsOnBlocks)
        {
        }

        public bool HasKey
        {
            get { return Keys.Any(); }
        }

        public bool IsMultiKey
        {
            get { return Keys.Count > 1; }
        }

        public IReadOnlyCollection<InputDeclaration> Keys
        {
            get { return Inputs.Get(LinkType.EntityKey); }
        }

        public override ActionType ActionType
        {
            get { return ActionType.WizardView; }
        }

        /// <summary>
        /// Void, unlike EditWizardActionExport, which returns WizardEditResult of the model type.
        /// </summary>
        public override string GetClrReturnTypeName(IExportDataTypeManager typesManager)
        {
            return typesManager.GetTypeCodeName(DatatypeSystem.Contracts.DataTypeGuids.Void, false, false);
        }
    }
}
