/*
 * Makes sure a module holds a SysAuditLog data object. It starts from any data object view model
 * and climbs to the module that owns it. It stops if there is no module model, a log already
 * exists, or the factory creates none. Otherwise it attaches the new log beside the SysUser
 * object, or to the module's own DataObjects list.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Services.Audit;

public static class SysAuditLogEnsure
{
	public static void Ensure(DataObjectViewModel? entityViewModel)
	{
		if (entityViewModel == null)
		{
			return;
		}

		// A data object with no module ancestor passes null here, and the module overload then
		// returns without doing anything.
		Ensure(entityViewModel.GetParent<ModuleViewModel>(false));
	}

	public static void Ensure(ModuleViewModel? moduleViewModel)
	{
		var module = moduleViewModel?.Model;
		if (module == null)
		{
			return;
		}

		if (SysAuditLogFactory.Find(module) != null)
		{
			return;
		}

		var log = SysAuditLogFactory.CreateIfMissing(module);
		if (log == null)
		{
			return;
		}

		var sysUserViewModel = moduleViewModel!
			.GetDatabaseDataObjects()
			.FirstOrDefault(item =>
				string.Equals(item.Model!.Name, "SysUser", StringComparison.OrdinalIgnoreCase));

		// The log goes under the node that holds SysUser, which is matched ignoring case.
		var databaseViewModel = sysUserViewModel?.Parent;
		if (databaseViewModel != null)
		{
			databaseViewModel.AddChild(log);
		}
		else
		{
			module.DataObjects.Add(log);
		}
	}
}
