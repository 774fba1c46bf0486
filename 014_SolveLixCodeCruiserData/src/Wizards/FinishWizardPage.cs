/*
 * Defines the wizard's closing page: its page type is fixed to Finish and kept out of JSON, a new
 * page gets the name FinishPage, and Clone copies the base state through the private copy
 * constructor.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    using System;
    using System.Text.Json.Serialization;

    [Serializable]
    public sealed class FinishWizardPage : WizardPage
    {
        public FinishWizardPage()
        {
            Name = "FinishPage";
        }

        private FinishWizardPage(WizardPage origin)
            : base(origin)
        {
        }

        /// <inheritdoc />
        [JsonIgnore]
        public override WizardPageType PageType => WizardPageType.Finish;

        /// <inheritdoc />
        public override WizardPage Clone()
        {
            return new FinishWizardPage(this);
        }
    }
}
