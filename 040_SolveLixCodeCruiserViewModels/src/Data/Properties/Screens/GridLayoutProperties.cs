/*
 * Exposes a grid layout's column and row dimensions to the property editor as observable
 * collections of DimensionProperties. Each collection is built lazily on first read from
 * Model.Columns or Model.Rows through ToObservable, which takes one lambda that wraps a Dimension
 * and one that unwraps it back.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Common.Data;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class GridLayoutProperties : BaseProperties<GridLayout, GridLayoutViewModel>
{
    /// <summary>
    /// Cached wrapper for Model.Columns. It stays null until Columns is first read, and later reads
    /// return the same instance.
    /// </summary>
    private ObservableCollection<DimensionProperties> _columns;

    /// <summary>
    /// Same lazy cache, for Model.Rows.
    /// </summary>
    private ObservableCollection<DimensionProperties> _rows;

    [GUICollectionEditor]
    [Display(ResourceType = typeof(DisplayResources), Name = "Columns", GroupName = "Basic")]
    public ObservableCollection<DimensionProperties> Columns
    {
        get
        {
            return this._columns ?? (this._columns = Model.Columns.ToObservable((Dimension d) => new DimensionProperties(d),
                       (DimensionProperties dp) => dp.Dimension));
        }
    }

    [GUICollectionEditor]
    [Display(ResourceType = typeof(DisplayResources), Name = "Rows", GroupName = "Basic")]
    public ObservableCollection<DimensionProperties> Rows
    {
        get
        {
            return this._rows ?? (this._rows = Model.Rows.ToObservable((Dimension d) => new DimensionProperties(d),
                       (DimensionProperties dp) => dp.Dimension));
        }
    }
}
