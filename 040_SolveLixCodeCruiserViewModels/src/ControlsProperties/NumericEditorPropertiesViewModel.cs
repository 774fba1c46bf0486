/*
 * Exposes a numeric editor control's settings. Step and AllowNegativeNumbers appear in the Basic
 * group of the property grid. Format and StringFormat are hidden from the grid but stay public.
 * Each setter writes to Model first and then raises a notification for that single property, so a
 * listener reading the value gets the new one.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties {
	public class NumericEditorPropertiesViewModel : ControlPropertiesViewModel<NumericEditorProperties> {

		public NumericEditorPropertiesViewModel(PropertyControlViewModel parent)
			: base(parent) {
		}

		[Display(ResourceType = typeof(DisplayResources), Name = "NumericStep", Description = "NumericStepDesc", GroupName = "Basic", Order = 1)]
		public double Step {
			get {
				return Model.Step;
			}
			set {
				// No check is made, so a zero or negative step is accepted.
				Model.Step = value;
				base.OnPropertyChanged(nameof(Step));
			}
		}

		[GUICheckBox]
		[Display(ResourceType = typeof(DisplayResources), Name = "AllowNegativeNumbers", Description = "AllowNegativeNumbersDesc", GroupName = "Basic", Order = 2)]
		public bool AllowNegativeNumbers {
			get { return Model.AllowNegativeNumbers; }
			set {
				Model.AllowNegativeNumbers = value;
				base.OnPropertyChanged(nameof(AllowNegativeNumbers));
			}
		}

		/// <summary>
		/// The setter notifies on every assignment, even when the new value equals the old one.
		/// </summary>
		[Browsable(false)]
		public string Format {
			get { return Model.Format; }
			set {
				Model.Format = value;
				base.OnPropertyChanged(nameof(Format));
			}
		}

		[Browsable(false)]
		public string StringFormat {
			get { return Model.StringFormat; }
			set {
				Model.StringFormat = value;
				base.OnPropertyChanged(nameof(StringFormat));
			}
		}

	}
}
