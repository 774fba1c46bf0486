/*
 * Wraps a multi-line control's LineCount, writing to Model and then raising a change notification
 * for it.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties {
	public class MulitLinePropertiesViewModel : ControlPropertiesViewModel<MultiLineProperties> {

		public MulitLinePropertiesViewModel(PropertyControlViewModel parent) : base(parent) {
		}

		/// <summary>
		/// Has no Display attribute and no range check, so 0 or a negative count is stored as
		/// given.
		/// </summary>
		public int LineCount {
			get { return Model.LineCount; }
			set {
				Model.LineCount = value;
				base.OnPropertyChanged(nameof(LineCount));
			}
		}
	}
}
