/*
 * Export data for the domain's wizard collection, registered under the fixed name "DomainWizards",
 * which exposes the wizards it was given unchanged.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using System.Collections.Generic;


namespace SolveLix.CodeCruiser.Export.Data.Wizards.WinClient
{
	[SimpleManagedCodeExportImportFormat]
	public sealed class DomainWizardsExport : NamedTextTransformExportData
	{
		public DomainWizardsExport(IReadOnlyCollection<Wizard> wizards)
			: base("DomainWizards")
		{
			Wizards = wizards;
		}

		public IReadOnlyCollection<Wizard> Wizards { get; private set; }
	}
}
