/*
 * Export data for a wizard's parameter class, named by the wizard's ParametersCodeName. It reports
 * each parameter's data type as used, so those types are exported too.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;
using System.Linq;


namespace SolveLix.CodeCruiser.Export.Data.Wizards.WinClient
{
	[SimpleManagedCodeExportImportFormat]
	public sealed class WizardParametersExport : NamedTextTransformExportData, IExportDataTypeConsumer
	{
		public WizardParametersExport(Wizard wizard)
			: base(wizard.ParametersCodeName)
		{
			Parameters = wizard.Parameters;
		}

		public IReadOnlyCollection<WizardParameter> Parameters { get; private set; }

		/// <summary>
		/// The manager argument is not consulted; the result is a lazy projection over Parameters,
		/// with one entry per parameter and duplicates kept.
		/// </summary>
		public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
		{
			return Parameters.Select(p => p.DataType);
		}
	}
}
