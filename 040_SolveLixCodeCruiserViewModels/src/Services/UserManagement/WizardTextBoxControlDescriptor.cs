/*
 * Describes a text box control by member and an optional label. It overrides no optional base
 * value and builds a WizardTextBoxControlFactory bound to itself.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardTextBoxControlDescriptor : WizardControlDescriptor
    {
        public WizardTextBoxControlDescriptor(string member, string label = null)
            : base(member, label)
        {
            Factory = new WizardTextBoxControlFactory(this);
        }


        public override IWizardControlFactory Factory { get; }
    }
}
