/*
 * Serves as the base for wizard controls. Member and Label are always present, while DataSource,
 * ValueMember, DisplayMember and LineCount throw NotSupportedException unless a subclass overrides
 * them. Each control factory should therefore read only what its control kind carries.
 */
using System;
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal abstract class WizardControlDescriptor : IWizardControlDescriptor
    {
        protected WizardControlDescriptor(string member, string label)
        {
            Member = member;
            Label = label;
        }


        public string Member { get; }

        public virtual string DataSource => throw new NotSupportedException();

        public virtual string ValueMember => throw new NotSupportedException();

        public virtual string DisplayMember => throw new NotSupportedException();

        public virtual int LineCount => throw new NotSupportedException();

        public string Label { get; }

        public abstract IWizardControlFactory Factory { get; }
    }
}
