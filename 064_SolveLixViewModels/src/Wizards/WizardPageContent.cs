/*
 * Base for observable wizard page content objects, such as caption text.
 */
namespace SolveLix.ViewModels.Wizards
{
    public abstract class WizardPageContent : NotifyObject
    {
    }
}
