/*
 * Fixes the generic object page to string keys and CodeCruiserWizardPageContent; the second
 * constructor builds that content from a caption and an optional description.
 */
using SolveLix.ViewModels.Wizards;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Common;

public class ObjectWizardPageViewModel<T> : ObjectWizardPageViewModel<string, T, CodeCruiserWizardPageContent> where T:INotifyPropertyChanged {
	public ObjectWizardPageViewModel(string key, CodeCruiserWizardPageContent content) : base(key, content) {
	}

	public ObjectWizardPageViewModel(string key, string caption, string? description = null) : this(key, new CodeCruiserWizardPageContent(caption, description)) { }
}
