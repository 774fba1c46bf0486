/*
 * Describes a multiline text control by member, line count and an optional label. LineCount is the
 * only optional base value it overrides.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardMultilineTextControlDescriptor : WizardControlDescriptor
    {
        public WizardMultilineTextControlDescriptor(string member, int lineCount, string label = null)
            : base(member, label)
        {
            LineCount = lineCount;
            Factory = new WizardMultilineTextControlFactory(this);
        }


        public override int LineCount { get; }

        public override IWizardControlFactory Factory { get; }
    }
}
