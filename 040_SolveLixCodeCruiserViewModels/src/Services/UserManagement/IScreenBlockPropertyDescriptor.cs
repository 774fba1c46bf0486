namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    /// <summary>
    /// A property a screen block shows, with the factory that builds it.
    /// </summary>
    public interface IScreenBlockPropertyDescriptor : IPropertyDescriptor, IModelFactory<IScreenBlockPropertyFactory>
    {
    }
}
