/*
 * Describes an action bound to a screen view model: the action itself, its property and method
 * names, and the CLR return type of the do method, resolved through a type manager. It also gives
 * the regions and data blocks the action depends on. ParentDataBlock is the only settable member.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Actions.Service;

namespace SolveLix.CodeCruiser.Export.Data.Screens.ViewModels
{
	public interface IScreenViewModelActionExport
	{
		ActionExport Action { get; }
		string PropertyName { get; }
		string DoMethodName { get; }
		string GetDoMethodClrReturnType(IExportDataTypeManager typesManager);
		string CanExecuteMethodName { get; }
		bool DependOnDataBlocks { get; }
		ScreenDataBlockViewModelExport ParentDataBlock { get; set; }
		IEnumerable<BlockRegion> GetDependRegions();
		IEnumerable<DependOnDataBlock> GetDependDataBlocks(IReadOnlyCollection<ScreenDataBlockViewModelExport> dataBlocks);
	}
}
