/*
 * Builds the global-permissions area. GlobalPermissionsViewModel is the tree node over the model's
 * Permissions list, and it passes itself to an injected factory that creates the
 * GlobalPermissionsAreaViewModel listing its Children. Outside debug mode the area first deletes
 * system and pseudo-system entries (display name OperationLock or Settings) from that same
 * Children collection, so they disappear from the tree and not just from the list. New entries are
 * UserGlobalPermission models named by the model, and only user permissions that are not
 * pseudo-system can be deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class GlobalPermissionsAreaViewModel : TreeItemListViewModel<ITreeItemViewModel, GlobalPermissionsViewModel>
{
    public GlobalPermissionsAreaViewModel(
        GlobalPermissionsViewModel parent,
        ITreeViewModelFactory treeItemViewModelFactory,
        ICommandFactory commandFactory,
        IWindowsService windowsService,
        IExceptionLogService exceptionService,
        ISettingsService settingsService)
        : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, GetAllItems(parent, settingsService))
    {
    }

    /// <summary>
    /// This is static because it runs as a base-constructor argument. Both branches return the
    /// parent's own collection instance, so the area and the node share a single list.
    /// </summary>
    private static ObservableCollection<ITreeItemViewModel> GetAllItems(BaseTreeViewModel parent, ISettingsService settingsService)
    {
        if (settingsService.Common.DebugMode)
        {
            return parent.Children;
        }

        // ToArray takes a snapshot first, because removing items from the collection being
        // enumerated would throw.
        foreach (var child in parent.Children
                     .Where(IsPseudoSystem)
                     .ToArray())
        {
            parent.Children.Remove(child);
        }

        return parent.Children;
    }

    protected override ITreeItemModel CreateModel()
    {
        return new UserGlobalPermission
        {
            Name = Parent.Model.GetNewPermissionName()
        };
    }

    protected override bool CanAdd()
    {
        return true;
    }

    protected override bool CanDelete()
    {
        // System entries are rejected twice: once by type, and once by the IsSystem check against
        // the pseudo-system names.
        return SelectedItem is UserGlobalPermissionViewModel && !IsSystem;
    }

    public override bool IsSystem => SelectedItem is not null && IsPseudoSystem(SelectedItem);

    private static bool IsPseudoSystem(ITreeItemViewModel model)
    {
        // The names are compared exactly and with case, so "settings" is not treated as
        // pseudo-system.
        return model.IsSystem || model.DisplayName is 
            @"OperationLock" or 
            @"Settings";
    }
    
}

public sealed class GlobalPermissionsViewModel : BaseTreeAreaViewModel<GlobalPermissions, Data.Properties.Security.GlobalPermissionsProperties>
{
    public GlobalPermissionsViewModel(GlobalPermissions model, IGlobalPermissionsAreaViewModelFactory areaFactory) : base(
        model,
        n => areaFactory.Create((GlobalPermissionsViewModel)n),
        _ => false)
    {
    }

    public IEnumerable<IPermissionItem> GetPermissions()
    {
        // Results are evaluated lazily and sorted by Name; permissions whose model is system are
        // left out.
        return FindChildren<UserGlobalPermissionViewModel>()
            .Select(vm=>vm.Properties)
            .Where(p=>!p.Model.IsSystem)
            .OrderBy(p => p.Name);
    }

    public override Type[] SupportedChildren => [typeof(UserGlobalPermissionViewModel)];
    public override bool CanChildrenMove => false;
    
    public override bool CanRemove => false;

    public override string DefaultIconName => "permissions";
    protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Permissions;

    public override IAdvList GetChildrenContainer(Type itemModelType)
    {
        // Any GlobalPermission subtype, user or system, is stored in the one Permissions list.
        if (typeof(GlobalPermission).IsAssignableFrom(itemModelType))
        {
            return Model.Permissions;
        }
            
        return base.GetChildrenContainer(itemModelType);
    }

    public override string TypeName => Resources.PermissionTypePluralName!;

    public override string TypePluralName => Resources.PermissionTypePluralName!;
}
