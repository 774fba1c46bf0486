/*
 * Combines the enum and custom type area factories behind one interface. Each Create method passes
 * the given parent straight to its own factory, so the type of area created depends only on which
 * method is called.
 */
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;

internal sealed class TypesAreaViewModelFactory : ITypesAreaViewModelFactory
{
    private readonly IEnumTypeAreaViewModelFactory _enumTypeAreaViewModelFactory;
    private readonly ICustomTypeAreaViewModelFactory _customTypeAreaViewModelFactory;

    public TypesAreaViewModelFactory(
        IEnumTypeAreaViewModelFactory enumTypeAreaViewModelFactory, 
        ICustomTypeAreaViewModelFactory customTypeAreaViewModelFactory)
    {
        _enumTypeAreaViewModelFactory       = enumTypeAreaViewModelFactory;
        _customTypeAreaViewModelFactory     = customTypeAreaViewModelFactory;
    }

    public EnumTypeAreaViewModel CreateEnumArea(BaseTreeViewModel parent) => _enumTypeAreaViewModelFactory.Create(parent);

    public CustomTypeAreaViewModel CreateCustomArea(BaseTreeViewModel parent) => _customTypeAreaViewModelFactory.Create(parent);
}
