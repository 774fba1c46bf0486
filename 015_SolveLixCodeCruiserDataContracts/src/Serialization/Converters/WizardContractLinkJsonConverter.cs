using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

/// <summary>
/// Writes the IWizard reference as its name and reads it back by name.
/// </summary>
public class WizardContractLinkJsonConverter :
    TreeModelItemLinkJsonConverterAttribute<IWizard>
{
}
