namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    /// <summary>
    /// A part of a filter: a single filter or a nested filter set.
    /// </summary>
    public interface IFilterComponentDescriptor : IModelFactory<IFilterComponentFactory>
    {
    }
}
