/*
 * Describes a wizard action that creates a new item and exposes the wizard-default inputs. It also
 * reports whether any default or any inherited parameter depends on context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
	public class CreateNewWizardActionExport
		: WizardActionExport
	{
		public CreateNewWizardActionExport(
			String name,
			IWizard wizard,
			UsedService wizardService,
			UsedService commonWizardService,
			InputDeclarations inputs,
			List<String> dependsOnBlocks)
			: base(name, wizard, wizardService, commonWizardService, inputs, dependsOnBlocks)
		{
		}

		public Boolean SkipRefresh { get; set; }

		public IReadOnlyCollection<InputDeclaration> Defaults
			=> this.Inputs.Get(LinkType.WizardDefault);

		public Boolean DependsOnContext
		{
			get
			{
				// True as soon as one default or one parameter is flagged as context-dependent.
				return Defaults.Any(d => d.DependOnContext)
					|| this.Parameters.Any(p => p.DependOnContext);
			}
		}

		public Boolean HasDefaults => Defaults.Count != 0;
		public override ActionType ActionType => ActionType.WizardCreateNew;

		public override String GetClrReturnTypeName(IExportDataTypeManager typesManager)
		{
			// Wraps the code name of the wizard model's data type. For a model type named Order
			// this gives WizardNewResult<Order>.
			return $"WizardNewResult<{typesManager.GetTypeCodeName(Wizard.Model.DataType, false, false)}>";
		}
	}
}
