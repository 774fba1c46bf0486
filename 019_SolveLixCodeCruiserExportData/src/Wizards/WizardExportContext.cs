/*
 * Abstract base for the services that wizard exporters share: the export context, the input
 * converter, the data type manager, the formatting service taken from the export context, and the
 * control set read from the ResourceControlSetHolder singleton. Subclasses build the combo box
 * data and condition expressions, and each one also reports, through an out parameter, the model
 * fields it used.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data.Contracts;
using System.Collections.Generic;


namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
	public abstract class WizardExportContext : IWizardExportContext
	{
		protected WizardExportContext(IExportContext exportContext, IInputConverter inputsConverter, IDataTypeManager typesManager)
		{
			ExportContext = exportContext;
			InputsConverter = inputsConverter;
			TypesManager = typesManager;
			FormatsService = exportContext.FormatsService;
			// The control set is read once at construction, so a later replacement of the holder's
			// set is not seen by this context.
			ControlSet = SolveLix.CodeCruiser.Data.Legacy.Controls.ResourceControlSetHolder.Instance.ControlSet;
		}

		protected IExportContext ExportContext { get; private set; }

		public IDataTypeManager TypesManager { get; private set; }

		public SolveLix.CodeCruiser.Export.Data.Formatting.ValueFormattingServiceExport FormatsService { get; private set; }

		public IInputConverter InputsConverter { get; private set; }

		public IControlSet ControlSet { get; private set; }
      
      /// <summary>
      /// The name is the camel-cased page name plus "_" plus the bound member's name, passed
      /// through NameHelper.GenerateUniqueName against the names collected so far. It is then added
      /// to editorNames, so later calls on the same list take it into account.
      /// </summary>
      public string GetEditorName(string pageName, PropertyControl control, List<string> editorNames)
		{
			var editorName = string.Format("{0}_{1}", pageName.ToCamelCase(), control.Member.Member.Name);
			editorName = NameHelper.GenerateUniqueName(editorNames, editorName, true, null);
			editorNames.Add(editorName);
			return editorName;
		}
      
      public abstract string GetComboBoxDataExpression(ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters, WizardComboBoxEditorExport comboBox, out IReadOnlyCollection<string> usedModelFields);
		public abstract string GetConditionExpression(string condition, ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters, out IReadOnlyCollection<string> usedFields);
	}
}
