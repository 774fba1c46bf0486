/*
 * Contract for producing generated source text for one control at each insertion point. These
 * points are using directives, designer declaration and initialization, code and constructor
 * initialization, and wizard page code. They also include presenter hooks for set, before-show,
 * shown, object change, property change and commit. Page-specific hooks receive the IWizardPage
 * they generate for.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    using System.Collections.Generic;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards;

    public interface ICustomDataCode
    {
        IEnumerable<string> GetUsingStrings();
        
        string GetDesignerDeclarationString();
        
        string GetCodeInitializationStrings(bool withDataSourceSetting);
        
        string GetDesignerInitializationStrings();

        string GetWizardPageCode();

        string GetWizardPresenterOnWizardSetCode(IWizardPage page);

        string GetWizardPresenterOnBeforeWizardShowCode(IWizardPage page);

        string GetWizardPresenterOnBeforeWizardShownCode(IWizardPage page);

        string GetWizardPresenterCode(IWizard wizard, IWizardPage page, BindingMember bindingMember);

        string GetWizardPresenterOnObjectChangedCode(IWizardPage page);

        string GetWizardPresenterOnObjectPropertyChangedCode(IWizard wizard, IWizardPage page);

        string GetWizardCode(IWizardPage page);

        string GetWizardPresenterOnCommitWizardSCode(IWizardPage page);

        string GetCodePageConstructorStrings();
    }
}
