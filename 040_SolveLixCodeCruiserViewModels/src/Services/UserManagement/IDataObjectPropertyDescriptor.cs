/*
 * Extends the name-only property descriptor with a DataObject string naming a data object.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IDataObjectPropertyDescriptor : IPropertyDescriptor
    {
        string DataObject { get; }
    }
}
