/*
 * Describes a control given only a member and an optional label. Every optional base value still
 * throws, and it builds a WizardDefaultControlFactory bound to itself.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardDefaultControlDescriptor : WizardControlDescriptor
    {
        public WizardDefaultControlDescriptor(string member, string label = null)
            : base(member, label)
        {
            Factory = new WizardDefaultControlFactory(this);
        }


        public override IWizardControlFactory Factory { get; }
    }
}
