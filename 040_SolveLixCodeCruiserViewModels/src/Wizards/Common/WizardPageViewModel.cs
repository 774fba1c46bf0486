/*
 * Fixes the generic wizard page to string keys and CodeCruiserWizardPageContent built from caption
 * and description, and adds a helper that raises ValidationException.
 */
using SolveLix.ViewModels.Wizards;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Common;

public class WizardPageViewModel<TContext, TContextChanges> : WizardPageViewModel<string, CodeCruiserWizardPageContent, TContext, TContextChanges> {
	public WizardPageViewModel(string key, string caption, string? description = null) : base(key,  new CodeCruiserWizardPageContent(caption, description)) { }


	/// <summary>
	/// Never returns normally.
	/// </summary>
	protected void ThrowsValidationException(string message) => throw new ValidationException(message);
}
