/*
 * Scoped factory that creates the enum type area and the custom type area, each attached to a
 * BaseTreeViewModel parent.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface ITypesAreaViewModelFactory
    {
        EnumTypeAreaViewModel CreateEnumArea(BaseTreeViewModel parent);

        CustomTypeAreaViewModel CreateCustomArea(BaseTreeViewModel parent);
    }
}
