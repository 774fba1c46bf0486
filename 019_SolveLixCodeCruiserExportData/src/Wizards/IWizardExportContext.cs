/*
 * Shared services for wizard export: type manager, formatting service, control set and input
 * converter. It also names editors and builds combo box data expressions and condition
 * expressions. Both expression builders return the expression text and report, through out
 * parameters, which model fields or fields the expression uses, so callers learn the expression's
 * dependencies from the same call.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Formatting;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
	public interface IWizardExportContext
	{
		IDataTypeManager TypesManager { get; }
		ValueFormattingServiceExport FormatsService { get; }
		IControlSet ControlSet { get; }
		IInputConverter InputsConverter { get; }

		string GetEditorName(string pageName, PropertyControl control, List<string> editorNames);
		string GetComboBoxDataExpression(ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters,
			WizardComboBoxEditorExport comboBox, out IReadOnlyCollection<string> usedModelFields);

		string GetConditionExpression(string condition, ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters,
			out IReadOnlyCollection<string> usedFields);
	}
}
