/*
 * Tree view model for a data query property defined by a data object property path. It is offered
 * through the add-new entry with its own icon and name suffix, cannot be cut, and asks its model
 * whether sorting is allowed.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common.Resources;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.ViewModels.Dialogs;
using SolveLix.ViewModels.TreeView.Attributes;
using PropertyResources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.ViewModels.Services;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    [AddNew(typeof(PropertyResources), "SimpleDataSourceProperty", NameSuffix = "SimpleDataSourceProperty", IconFileName = "data-source-property")]
    public class PathDataQueryPropertyViewModel : DataQueryPropertyViewModel<PathDataQueryProperty, PathDataQueryPropertyViewModel, PathDataQueryPropertyProperties>
    {
        public PathDataQueryPropertyViewModel(PathDataQueryProperty model) : base(model)
        {
        }

        public override bool CanCut => false;
        public override string DefaultIconName => "data-source-property";

        public override bool AllowSorting()
        {
            // The sorting permission comes from the model, which is given the types manager from
            // this view model's properties.
            return Model.AllowSorting(Properties.TypesManager);
        }
    }
}
