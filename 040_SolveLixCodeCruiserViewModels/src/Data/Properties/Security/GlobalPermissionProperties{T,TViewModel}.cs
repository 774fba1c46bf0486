/*
 * Holds the editing properties shared by global permission kinds. Name is checked before it is
 * stored: a blank or whitespace-only value and a name rejected by the parent
 * GlobalPermissionsViewModel's model CheckName both throw ValidationException and leave the name
 * unchanged. Renaming is turned off for system permissions. The IPermissionItem members expose the
 * view model's icon and the model. GlobalPermissionsProperties covers the container node, whose
 * name can never be edited.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using WpfResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Security;

public abstract class GlobalPermissionProperties<T, TViewModel> : BaseProperties<T, TViewModel>, IPermissionItem 
	where T : GlobalPermission
	where TViewModel : ITreeItemViewModel
{
	[Display(ResourceType=typeof(WpfResources), Name = "Name", GroupName = "Basic")]
	public override string Name
	{
		get { return base.Name; }
		set
		{
			// Rejects null, empty and whitespace-only names such as "  ".
			if (String.IsNullOrWhiteSpace(value))
				throw new ValidationException(String.Format(Resources.Validation_PermissionNameEmpty, value));
				
			// The current model goes to CheckName along with the proposed name, and a false result
			// blocks the rename.
			if (!ViewModel.GetParent<GlobalPermissionsViewModel>(false).Model.CheckName(Model, value))
				throw new ValidationException(String.Format(Resources.Validation_PermissionNameExists, value));
			
			// Runs only after both checks pass, so a rejected value never reaches the model.
			base.Name = value;
			OnPropertyChanged("Name");
		}
	}
	
	public override bool CanEditName
	{ 
		get { return !Model.IsSystem;}
	}

	[Display(ResourceType=typeof(WpfResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic")]
	public String DisplayName
	{
		// Reads through GetDisplayName, but the setter writes the DisplayName field directly.
		get { return Model.GetDisplayName(); }
		set { Model.DisplayName = value; OnPropertyChanged("DisplayName"); }
	}
	
	[Display(ResourceType=typeof(WpfResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic")]
	public String Description
	{
		get { return Model.Description; }
		set { Model.Description = value; OnPropertyChanged("Description"); }
	}
	
    /// <summary>
    /// Explicit implementations expose these members only through IPermissionItem.
    /// </summary>
    string IPermissionItem.IconName
    {
        get { return ViewModel.IconName; }
    }

    Permission IPermissionItem.Model
    {
        get { return Model; }
    }
}

/// <summary>
/// Properties for the container of global permissions, with a name that can't be changed.
/// </summary>
public class GlobalPermissionsProperties : BaseProperties<SolveLix.CodeCruiser.Data.Security.GlobalPermissions, GlobalPermissionsViewModel>
{
	public override bool CanEditName
	{ 
		get { return false;}
	}
}
