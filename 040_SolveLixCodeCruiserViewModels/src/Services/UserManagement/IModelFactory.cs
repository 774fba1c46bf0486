/*
 * Pairs a descriptor with its Factory; out T is covariant, so IModelFactory<Derived> converts to
 * IModelFactory<Base>.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IModelFactory<out T>
    {
        T Factory { get; }
    }
}
