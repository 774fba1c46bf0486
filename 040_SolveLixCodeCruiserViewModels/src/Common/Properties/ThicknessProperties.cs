/*
 * Exposes the four sides of a thickness as separately editable properties that raise change
 * notifications, plus a combined All value and a ThicknessData view. Both All and Thickness are
 * computed from the four fields, so any change to a side also re-announces them. FromThickness,
 * and the Thickness setter that calls it, load all four sides together and raise one batch of
 * notifications.
 */
using System.ComponentModel;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Common.Properties;

public sealed class ThicknessProperties : NotifyObject {
    #region Public - Methods
    #region void FromThickness(ThicknessData value)
    /// <summary>
    /// Writes the fields directly rather than through the side setters, so a single call notifies
    /// all six names.
    /// </summary>
    public void FromThickness(ThicknessData value) {
        _left   = value.Left;
        _top    = value.Top;
        _right  = value.Right;
        _bottom = value.Bottom;
        OnPropertiesChanged(nameof(Left), nameof(Top), nameof(Right), nameof(Bottom), nameof(All), nameof(Thickness));
    }
    #endregion
    #region ThicknessData ToThickness()
    public ThicknessData ToThickness() => new ThicknessData(Left, Top, Right, Bottom);
    #endregion
    #region string ToString()
    public override string ToString() => ToThickness().ToString();
    #endregion
    #endregion

    #region Public - Properties
    #region double All
    public double All {
        get {
            // All four sides must be equal to report a value, e.g. 2,2,2,2 gives 2, while 2,2,2,3
            // gives -1, which marks mixed sides.
            if ( Left.Equals(Top) ) {
                if ( Top.Equals(Right) ) {
                    if ( Right.Equals(Bottom) ) {
                        return Left;
                    }
                }
            }
            return -1;
        }
        set {
            // Negative input is ignored, so writing back the -1 that the getter reports for mixed
            // sides changes nothing and raises no notification.
            if ( value >= 0.0 ) {
                _left = _top = _right = _bottom = value;

                OnPropertyChanged(nameof(All));
                OnPropertiesChanged(nameof(Left), nameof(Top), nameof(Right), nameof(Bottom), nameof(Thickness));
            }
        }
    }
    #endregion
    #region double Left
    public double Left {
        get => _left;
        set {
            _left = value;
            OnPropertyChanged(nameof(Left));
            // All and Thickness depend on every side, so they are re-announced after the side
            // itself.
            OnPropertiesChanged(nameof(All), nameof(Thickness));
        }
    }
    #endregion
    #region double Top
    public double Top {
        get => _top; 
        set {
            _top = value;
            OnPropertyChanged(nameof(Top));
            OnPropertiesChanged(nameof(All), nameof(Thickness));
        }
    }
    #endregion
    #region double Right
    public double Right {
        get => _right; 
        set {
            _right = value;
            OnPropertyChanged(nameof(Right));
            OnPropertiesChanged(nameof(All), nameof(Thickness));
        }
    }
    #endregion
    #region double Bottom
    public double Bottom {
        get => _bottom; 
        set {
            _bottom = value;
            OnPropertyChanged(nameof(Bottom));
            OnPropertiesChanged(nameof(All), nameof(Thickness));
        }
    }
    #endregion
    /// <summary>
    /// Hides this property from designers and property grids, which already edit the same data
    /// through the sides and All.
    /// </summary>
    [Browsable(false)]
    #region ThicknessData Thickness
    public ThicknessData Thickness {
        get => ToThickness();
        set => FromThickness(value);
    }
    #endregion
    #endregion

    #region Fields
    // ReSharper disable InconsistentNaming
    private double _top;
    private double _left;
    private double _right;
    private double _bottom;

    // ReSharper restore InconsistentNaming
    #endregion
}
