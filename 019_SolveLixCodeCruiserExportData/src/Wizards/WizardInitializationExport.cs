/*
 * Base export for a wizard's initialization class. By default it is named by the wizard's
 * InitializationClassName, and its input declarations are computed once at construction from the
 * wizard's initialization inputs.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
	public abstract class WizardInitializationExport : NamedTextTransformExportData
	{
		protected WizardInitializationExport(Wizard wizard, IInputConverter inputConverter)
			: this(wizard, inputConverter, wizard.InitializationClassName)
		{
		}

		protected WizardInitializationExport(Wizard wizard, IInputConverter inputConverter, string name)
			: base(name)
		{
			Wizard = wizard;
			Inputs = inputConverter.GetInputExports(wizard, wizard.GetInitializationInputs());
		}

		public Wizard Wizard { get; }

		public InputDeclarations Inputs { get; }

		/// <summary>
		/// The file name comes from JsCodeBehindExportHelpers, which is given this export.
		/// </summary>
		public string GetCodeBehindFileName() => JsCodeBehindExportHelpers.GetCodeBehindFileName(this);
	}
}
