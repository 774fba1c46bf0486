/*
 * Describes a screen block action by wizard, data source and from/to strings, paired with its
 * action factory.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenBlockActionDescriptor : IModelFactory<IScreenBlockActionFactory>
    {
        string Wizard { get; }
        string DataSource { get; }
        string From { get; }
        string To { get; }
    }
}
