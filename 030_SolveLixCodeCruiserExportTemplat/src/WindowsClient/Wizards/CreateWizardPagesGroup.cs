/*
 * Outputs just the script object's runtime type name, or a fixed placeholder text when no script
 * object is set.
 */
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards
{
    public sealed class CreateWizardPagesGroup : BaseTransformation<WizardPagesGroupLegacy>
    {
        public override string TransformText()
        {
            return $"{ScriptObject?.GetType().Name ?? "< unknown type >"}";
        }
    }
}
