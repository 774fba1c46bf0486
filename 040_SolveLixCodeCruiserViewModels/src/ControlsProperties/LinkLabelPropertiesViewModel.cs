/*
 * Exposes a link label control's Filter and Title settings in the property grid's Basic group.
 * Both pass straight through to Model, with no validation or change notification.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties {
	public sealed class LinkLabelPropertiesViewModel : ControlPropertiesViewModel<LinkLabelProperties> {

		public LinkLabelPropertiesViewModel(PropertyControlViewModel parent) : base(parent) {
		}

		/// <summary>
		/// This reuses the file uploader's display resource keys, so the grid shows the file
		/// uploader's filter label and description. Order starts at 2 because there is no Order 1
		/// member.
		/// </summary>
		[Display(ResourceType = typeof(DisplayResources), Name = "FileUploaderFilter", Description = "FileUploaderFilterDesc", GroupName = "Basic", Order = 2)]
		public string Filter {
			get { return Model.Filter; }
			set { Model.Filter = value; }
		}

		[Display(ResourceType = typeof(DisplayResources), Name = "LinkLabelTitle", Description = "LinkLabelTitleDesc", GroupName = "Basic", Order = 3)]
		public string Title {
			get { return Model.Title; }
			set { Model.Title = value; }
		}

	}
}
