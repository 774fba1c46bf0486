using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries
{
    /// <summary>
    /// Panel of a query property that reads a data object property along a path.
    /// </summary>
    public sealed class PathDataQueryPropertyProperties : DataQueryPropertyProperties<PathDataQueryProperty, PathDataQueryPropertyViewModel>
    {
        [Display(ResourceType = typeof(DisplayResources), Name = "Path", Description = "PathDesc", GroupName = "Basic")]
        public string Path => Model.FullPath;

        /// <summary>
        /// Called after the path was changed from outside the panel.
        /// </summary>
        public void RaisePathChanged() => OnPropertiesChanged(nameof(Path), nameof(DataTypeDescriptor));
    }
}
