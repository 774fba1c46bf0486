/*
 * Changes the data type of a plain property on a data object through the solution maintenance
 * service, then applies the returned results to the solution tree view model and returns what
 * ApplyChanges reports. When the new type is an enum, that enum's tree node has its children
 * refreshed before the results are applied.
 */
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
	public sealed class TreeModelMaintanceService : ITreeModelMaintanceService
	{
		readonly SolutionMapViewModel _solutionViewModel;
		readonly ISolutionMaintainceService _maintainceService;

		public TreeModelMaintanceService(SolutionMapViewModel solutionViewModel, ISolutionMaintainceService maintainceService)
		{
			_solutionViewModel = solutionViewModel;
			_maintainceService = maintainceService;
		}

		public Solution Solution { get { return _solutionViewModel.Solution; } }

		public bool ChangeTypeDataObjectProperty(DataObject obj, PlainDataObjectProperty property, DataTypeHandle newDataType)
		{

			// The maintenance call runs first. The new type is then looked up by its handle in the
			// solution module's types manager.
			var maintainceResults = _maintainceService.ChangeTypeDataObjectProperty(Solution, obj, property, newDataType);

			// Need to make a specific refresh for DataObject child if new type is an Enum

			var newType=Solution.Module.GetTypesManager().GetDataType(newDataType);
			if (newType.IsEnum())
			{
				var enumType = ((EnumDataType)newType).Enum;
				// The enum's node is found through its tree key.
				_solutionViewModel.Resolve(enumType.TreeKey).RefreshChildren();
			}

			return _solutionViewModel.ApplyChanges(maintainceResults);
		}
	}
}
