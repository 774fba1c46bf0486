/*
 * Sign-in dialog content with Sign In and Cancel commands, prefilled from stored settings: the
 * login, the unprotected password and the save-password flag. Pressing Sign In raises
 * SignInPressed synchronously, and subscribers report success or an error message through the
 * event args. On failure the dialog stays open and shows the message, which is cleared as soon as
 * the login or password is edited.
 */
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;
using System;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Login
{
	public sealed class SignInDialogViewModel : StandardDialogContentViewModel
	{
		readonly ICodeCruiserDialogCommands _commands;

		string _login;
		string _password;
		string _signInFailedMessage;
		/// <summary>
		/// Starts with an empty handler, so the event is non-null even with no subscribers.
		/// </summary>
		public event EventHandler<SignInPressedEventArgs> SignInPressed = (a, b) => { };

		public SignInDialogViewModel(ISettingsService settingsService, ICodeCruiserDialogCommands commands) : base(new[] { commands.SignIn, commands.Cancel }, commands.SignIn, commands.Cancel)
		{
			_login = settingsService.SignIn.Login;
			_password = settingsService.SignIn.UnprotectPassword();
			SavePassword = settingsService.SignIn.SavePassword;
			_commands = commands;
		}

		public string Login
		{
			get
			{
				return _login;
			}
			set
			{
				this._login = value;
				SignInFailedMessage = null;
			}
		}

		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				this._password = value;
				SignInFailedMessage = null;
			}
		}

		public bool SavePassword { get; set; }

		public string SignUpUrl
		{
			get
			{
				return "https://cloud.signup-portal.example/#!/register";
			}
		}

		public System.Windows.Visibility SignInFailedVisibility
		{
			get
			{
				// Collapsed when the backing field is null or empty, so clearing the message hides
				// the error area.
				return string.IsNullOrEmpty(_signInFailedMessage) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
			}
		}

		public string SignInFailedMessage
		{
			get
			{
				return _signInFailedMessage ?? string.Empty;
			}
			private set
			{
				this._signInFailedMessage = value;
				// Both notifications are raised because the visibility is derived from the
				// message.
				OnPropertyChanged("SignInFailedMessage");
				OnPropertyChanged("SignInFailedVisibility");
			}
		}

		public override bool Pressed(IDialogCommand command)
		{
			if (command == _commands.SignIn)
			{
				// Returning false keeps the dialog open, and a blank login never reaches the
				// handlers; CanPress disables the command in the same case.
				if (string.IsNullOrWhiteSpace(_login)) return false;

				// The wait cursor covers the synchronous handler call and is reset even if a
				// handler throws.
				Mouse.OverrideCursor = Cursors.Wait;
				var signInPressedEventArgs = new SignInPressedEventArgs();
				try
				{
					SignInPressed?.Invoke(this, signInPressedEventArgs);
				}
				finally
				{
					Mouse.OverrideCursor = null;
				}
				// If no handler sets SignedIn, it stays false and the dialog shows the handler's
				// error message, which is empty when none was set.
				if (!signInPressedEventArgs.SignedIn)
				{
					SignInFailedMessage = signInPressedEventArgs.ErrorMessage;
					return false;
				}
			}
			// A successful sign-in and all other commands fall through to the base handling.
			return base.Pressed(command);
		}

		public override bool CanPress(IDialogCommand command)
		{
			if (command == _commands.SignIn)
				return !string.IsNullOrWhiteSpace(this.Login);
			else
			{
				return base.CanPress(command);
			}
		}
	}

	public class SignInPressedEventArgs : EventArgs
	{
		public bool SignedIn { get; set; }
		public string ErrorMessage { get; set; }
	}
}
