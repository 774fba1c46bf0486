/*
 * Defines the wizard's opening page: its page type is fixed to Welcome and kept out of JSON, a new
 * page gets the name WelcomePage, and Clone copies the base state through the private copy
 * constructor.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    using System;
    using System.Text.Json.Serialization;

    [Serializable]
    public sealed class WelcomeWizardPage : WizardPage
    {
        public WelcomeWizardPage()
        {
            Name = "WelcomePage";
        }

        private WelcomeWizardPage(WizardPage origin)
            : base(origin)
        {
        }

        /// <inheritdoc />
        [JsonIgnore]
        public override WizardPageType PageType => WizardPageType.Welcome;

        /// <inheritdoc />
        public override WizardPage Clone()
        {
            return new WelcomeWizardPage(this);
        }
    }
}
