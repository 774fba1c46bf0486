using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    /// <summary>
    /// Property-grid view model of one wizard control's own settings.
    /// </summary>
    public interface IControlPropertiesViewModel : INotifyPropertyChanged
    {
    }
}
