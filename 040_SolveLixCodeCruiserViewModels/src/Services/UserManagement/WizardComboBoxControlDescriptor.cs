/*
 * Describes a combo box control bound to a member, naming the data source that fills it and its
 * value and display members. These are the only three optional base values it overrides.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardComboBoxControlDescriptor : WizardControlDescriptor
    {
        /// <summary>
        /// Label defaults to null when it is not given.
        /// </summary>
        public WizardComboBoxControlDescriptor(string member, string dataSource, string valueMember, string displayMember, string label = null)
            : base(member, label)
        {
            DataSource = dataSource;
            ValueMember = valueMember;
            DisplayMember = displayMember;
            Factory = new WizardComboBoxControlFactory(this);
        }


        public override string DataSource { get; }

        public override string ValueMember { get; }

        public override string DisplayMember { get; }

        public override IWizardControlFactory Factory { get; }
    }
}
