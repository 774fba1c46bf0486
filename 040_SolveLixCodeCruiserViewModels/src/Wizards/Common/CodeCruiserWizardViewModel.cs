/*
 * Wraps the generic wizard so it can run as custom dialog content, passing completion to an
 * optional close callback set through Initialize. With a callback, Close turns OK or Cancel
 * navigation into a DialogResult, keeps it and returns the callback's answer; without one, the
 * base wizard closes itself. WindowClosing reports the kept result while the cancel button is
 * enabled.
 */
using System;
using System.Collections.Generic;

using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Common;

public class CodeCruiserWizardViewModel<TPage, TContext, TChangedEventArgs> : WizardViewModel<string, TPage, TContext, TChangedEventArgs>, ICustomDialogContentViewModel where TPage: WizardPageViewModel<string, TContext, TChangedEventArgs>
																				where TContext: class,IWizardContext<TChangedEventArgs>
																				where TChangedEventArgs: WizardContextChangedEventArgs
{
	private Func<DialogResult, bool>? _closeAction;
	/// <summary>
	/// Starts as Cancel and is reset to Cancel by Initialize, so closing the window before the
	/// wizard completes reports Cancel.
	/// </summary>
	private DialogResult _result = DialogResult.Cancel;

	internal CodeCruiserWizardViewModel(string header, TContext context, IReadOnlyCollection<TPage> pages, WizardConfiguration configuration = default) : base(pages, configuration) {
		Header = header;
		Initialize(context);
	}

	public string Header { get; private set; }

	public void Initialize(Func<DialogResult, bool>? closeAction) {
		_closeAction = closeAction;
		_result = DialogResult.Cancel;
	}

	protected override bool Close(WizardNavigation complete) {
		if (_closeAction is null) {
			return base.Close(complete);
		}

		// Any navigation value other than OK or Cancel throws here, before the callback runs.
		_result = complete switch {
			WizardNavigation.OK => DialogResult.OK,
			WizardNavigation.Cancel => DialogResult.Cancel,
			_ => throw new ArgumentOutOfRangeException(nameof(complete), complete, null)
		};

		return _closeAction(_result);
	}

	#region ICustomDialogContentViewModel members

	/// <summary>
	/// Returns null while the cancel button is disabled.
	/// </summary>
	public DialogResult? WindowClosing() => CancelButton.Enabled ? _result : null;

	#endregion
}
