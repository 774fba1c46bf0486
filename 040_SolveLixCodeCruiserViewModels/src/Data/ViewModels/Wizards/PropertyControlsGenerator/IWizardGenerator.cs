/*
 * Generates the pages of a Wizard using the data type manager. One overload also takes property
 * control generation settings.
 */
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator
{
    public interface IWizardGenerator
    {
        void GenerateWizardPages(Wizard wizard, IDataTypeManager typesManager);

        void GenerateWizardPages(Wizard wizard, PropertyControlGenerationSettings wizardSettings, IDataTypeManager typesManager);
    }
}
