/*
 * Common base for permission tree nodes. It sets the singular and plural type names to the
 * permission resource strings and makes each subclass supply an icon tooltip, while the model type
 * and property type come from the generic arguments.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

public abstract class GlobalPermissionViewModel<T, TProperties> : BaseTreeViewModel<T, TProperties>
    where T : class, ITreeItemModel
    where TProperties : ModelProperties<T>, new()
{
    /// <summary>
    /// Each concrete subclass returns a different resource string here, for example the system
    /// tooltip for system permissions.
    /// </summary>
    public abstract string IconToolTip { get; }

    protected GlobalPermissionViewModel(T model) 
        : base(model)
    {
    }

    public override string TypeName => Resources.PermissionTypeName!;

    public override string TypePluralName => Resources.PermissionTypePluralName!;
}
