/*
 * Property view model for a date-time editor control. Its single Format setting is read from and
 * written straight to the date-time properties model, raising a change notification on each set.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    public sealed class DateTimeEditorPropertiesViewModel : ControlPropertiesViewModel<DateTimeEditorProperties>
    {
        public DateTimeEditorPropertiesViewModel(Data.ViewModels.Wizards.PropertyControlViewModel parent)
            :base(parent)
        {
        }

        #region DataTimeFormat

        /// <summary>
        /// Shown first in the Basic group of the property editor; there is no equality check, so
        /// every assignment notifies, even one that repeats the current value.
        /// </summary>
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.DateTimeFormat), Description = nameof(Properties.DisplayResources.DateTimeFormatDesc), GroupName = nameof(Properties.DisplayResources.Basic), Order = 1)]
        public DateTimeEditorFormat Format
        {
            get => Model.Format;
            set
            {
                Model.Format = value;
                OnPropertyChanged( nameof(Format) );
            }
        }

        #endregion
    }
}
