/*
 * Base for code-behind exports tied to one initialization export. It keeps that export and passes
 * its Wizard and Inputs through on each read, while its own export name is supplied separately.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.Wizards
{
	public abstract class WizardInitializationCodeBehindExport<T> : 
		NamedTextTransformExportData where T : WizardInitializationExport
	{
		private readonly T _initialization;

		protected WizardInitializationCodeBehindExport(T initialization, string name)
			: base(name)
		{
			_initialization = initialization;
		}

		public Wizard Wizard { get { return _initialization.Wizard; } }

		public InputDeclarations Inputs { get { return _initialization.Inputs; } }
	}
}
