/*
 * View model for the sign-in dialog. It prefills login, password and the save-password flag from
 * the sign-in settings. It then lets a subscriber to SignInPressed do the real sign-in when the
 * SignIn command is pressed. A failed attempt sets an error message whose visibility is derived
 * from it, and editing either credential clears that message again.
 */
#nullable enable
using System;
using System.Windows;
using System.Windows.Input;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;
using Microsoft.Extensions.Configuration;

namespace SolveLix.CodeCruiser.ViewModels.SignIn;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class SignInDialogViewModel : StandardDialogContentViewModel
{
    private readonly ICodeCruiserDialogCommands _commands;
    private readonly IConfiguration _configuration;
    private string _login;
    private string _password;
    private string? _signInFailedMessage;

    public event EventHandler<SignInPressedEventArgs> SignInPressed = delegate { };

    public SignInDialogViewModel(ISettingsService settingsService, ICodeCruiserDialogCommands commands, IConfiguration configuration)
        : base(new[] { commands.SignIn, commands.Cancel }, commands.SignIn, commands.Cancel, false)
    {
        _login = settingsService.SignIn.Login;
        _password = settingsService.SignIn.UnprotectPassword();
        SavePassword = settingsService.SignIn.SavePassword;
        _commands = commands;
        _configuration = configuration;
    }

    public string Login
    {
        get => _login;
        set
        {
            _login = value;
            // Any edit to the login clears a shown failure message, which also collapses its
            // visibility.
            SignInFailedMessage = null;
        }
    }

    public string Password
    {
        get => _password;
        set
        {
            _password = value;
            SignInFailedMessage = null;
        }
    }

    public bool SavePassword { get; set; }

    public string SignUpUrl
    {
        get
        {
            // Trailing slashes are trimmed so the page path joins with exactly one slash. A
            // missing or whitespace-only configured value falls back to the fixed default below.
            var baseUrl = _configuration.GetSection("ExportModules:Remote:Url").Value?.TrimEnd('/');
            if (!string.IsNullOrWhiteSpace(baseUrl)) return baseUrl + "/auth.html";
            return "http://203.0.113.10:8090/auth.html";
        }
    }

    /// <summary>
    /// Visible only while a non-empty failure message is stored; null and empty both collapse it.
    /// </summary>
    public Visibility SignInFailedVisibility => string.IsNullOrEmpty(_signInFailedMessage) ? Visibility.Collapsed : Visibility.Visible;

    public string SignInFailedMessage
    {
        get => _signInFailedMessage ?? string.Empty;
        private set
        {
            _signInFailedMessage = value;
            OnPropertyChanged(nameof(SignInFailedMessage));
            OnPropertyChanged(nameof(SignInFailedVisibility));
        }
    }

    /// <summary>
    /// SignIn with a blank login returns false and raises no event. Otherwise the subscribers run,
    /// and a failure stores their message and returns false without reaching the base handling.
    /// Success and all other commands go to the base.
    /// </summary>
    public override bool Pressed(IDialogCommand command)
    {
        if (ReferenceEquals(command, _commands.SignIn))
        {
            if (string.IsNullOrWhiteSpace(_login)) return false;

            // The handler runs synchronously on the UI thread, so the wait cursor shows for the
            // whole sign-in call. It is reset whether or not the handler returns normally.
            Mouse.OverrideCursor = Cursors.Wait;

            var args = new SignInPressedEventArgs();
            try
            {
                SignInPressed(this, args);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // A handler that leaves SignedIn false counts as a failure, including when no
            // subscriber sets it.
            if (!args.SignedIn)
            {
                SignInFailedMessage = args.ErrorMessage;
                return false;
            }
        }

        return base.Pressed(command);
    }

    public override bool CanPress(IDialogCommand command)
    {
        // SignIn is enabled only when the login has a non-whitespace character; the password is
        // not checked.
        if (ReferenceEquals(command, _commands.SignIn)) return !string.IsNullOrWhiteSpace(Login);
        return base.CanPress(command);
    }
}
