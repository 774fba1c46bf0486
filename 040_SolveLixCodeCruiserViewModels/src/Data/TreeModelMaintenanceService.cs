/*
 * Changes the data type of a plain property on a data object by passing the request, with the
 * solution held by the solution map view model, to the cleanup service, then brings that view
 * model up to date. When the new type is an enum, the enum's tree node has its children refreshed
 * before the maintenance results are applied, and the outcome of applying them is returned.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    public sealed class TreeModelMaintenanceService : ITreeModelMaintenanceService
    {
        private readonly SolutionMapViewModel _solutionViewModel;
        private readonly ISolutionCleanupService _maintenanceService;

        public TreeModelMaintenanceService(
            SolutionMapViewModel solutionViewModel,
            ISolutionCleanupService maintenanceService)
        {
            _solutionViewModel = solutionViewModel;
            _maintenanceService = maintenanceService;
        }

        /// <summary>
        /// Read from the view model on each access, so it always reflects the solution the view
        /// model currently holds.
        /// </summary>
        public Solution Solution => _solutionViewModel.Solution;

        public bool ChangeTypeDataObjectProperty(IDataObject obj, IPlainDataObjectProperty property, DataTypeHandle newDataType)
        {
            MaintainceResults results = _maintenanceService.ChangeTypeDataObjectProperty(Solution, obj, property, newDataType);
            IDataType newDataTypeR = Solution.Module.GetTypesManager().GetDataType(newDataType);
            if (newDataTypeR.IsEnum())
            {
                IEnumType enumType = ((EnumDataType)newDataTypeR).Enum;

                _solutionViewModel.Resolve(enumType.TreeKey).RefreshChildren();
            }

            return _solutionViewModel.ApplyChanges(results);
        }
    }
}
