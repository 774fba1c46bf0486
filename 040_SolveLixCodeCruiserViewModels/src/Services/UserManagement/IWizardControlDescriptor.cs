/*
 * Describes a wizard control by member, data source with value and display members, line count and
 * label, paired with its control factory.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardControlDescriptor : IModelFactory<IWizardControlFactory>
    {
        string Member { get; }
        string DataSource { get; }
        string ValueMember { get; }
        string DisplayMember { get; }
        int LineCount { get; }
        string Label { get; }
    }
}
