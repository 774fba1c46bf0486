/*
 * Pairs a primary property name with a foreign property name for a screen block relation.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenBlockRelationDescriptor
    {
        string PrimaryProperty { get; }
        string ForeignProperty { get; }
    }
}
