/*
 * Base descriptor carrying only a property name; IDataObjectPropertyDescriptor extends it.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IPropertyDescriptor
    {
        string Name { get; }
    }
}
