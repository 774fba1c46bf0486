/*
 * Shared base panel for data query properties. It adds the query's sort direction and sort order
 * to the secured panel and exposes the property's resolved data type descriptor.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.Common.Data;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries
{
    /// <summary>
    /// Shared panel of the data query properties: permissions and the sorting of the query.
    /// </summary>
    public abstract class DataQueryPropertyProperties<T, TViewModel> : SecuredProperties<T, TViewModel>, IDataQueryPropertyProperties
        where T : DataQueryProperty
        where TViewModel : ITreeItemViewModel
    {
        [Browsable(false)]
        public DataTypeDescriptor DataTypeDescriptor => TypesManager.GetDataTypeDescriptor(Model.GetDataType(TypesManager));

        [Display(ResourceType = typeof(DisplayResources), Name = "Sorting", Description = "SortingDesc", GroupName = "Basic")]
        public Sorting Sorting
        {
            get { return Model.Sorting; }
            // HasSorting is read from the model, so it is raised together with Sorting to keep
            // bindings that depend on it in step.
            set { Model.Sorting = value; OnPropertiesChanged(nameof(Sorting), nameof(HasSorting)); }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "SortingOrder", Description = "SortingOrderDesc", GroupName = "Basic")]
        public double SortingOrder
        {
            get { return Model.SortingOrder; }
            // The panel edits a double but the model holds an int, so the cast cuts fractions
            // toward zero: 2.7 is stored as 2 and -1.5 as -1, and the getter then shows the whole
            // number.
            set { Model.SortingOrder = (int)value; OnPropertyChanged(nameof(SortingOrder)); }
        }

        [Browsable(false)]
        public bool HasSorting => Model.HasSorting;
    }
}
