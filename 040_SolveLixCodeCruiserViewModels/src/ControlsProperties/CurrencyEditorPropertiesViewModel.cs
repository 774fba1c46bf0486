/*
 * Property view model for a currency editor control. It exposes only the currency format, which is
 * read from and written straight to the currency properties model, with a change notification on
 * every set.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    public sealed class CurrencyEditorPropertiesViewModel : ControlPropertiesViewModel<CurrencyEditorProperties>
    {
        public CurrencyEditorPropertiesViewModel(Data.ViewModels.Wizards.PropertyControlViewModel parent)
            :base(parent)
        {
        }

        public CurrencyFormat Format
        {
            get => Model.Format;
            set
            {
                Model.Format = value;
                OnPropertyChanged( nameof(Format) );
            }
        }
    }
}
