/*
 * Signs the user in against a shared session, either through a dialog or silently on a background
 * thread, and keeps the sign-in settings in step. SignIn shows a dialog whose sign-in button is
 * wired to SignInPressed, which authenticates through SignInImpl and records Login, Password and
 * the email. Settings are saved only after the dialog closes with OK. SignInAsync repeats the
 * attempt with the credentials on a freshly created dialog view model, framed by the BeginSignIn
 * and EndSignIn events. Both paths hold the same lock and return early when the session is already
 * authenticated.
 */
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using System;
using System.Linq;
using System.Threading;

using SolveLix.CodeCruiser.ViewModels.Login;
using SolveLix.CodeCruiser.Services.Contracts.Settings;

using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

using BusinessFramework.Client.Contracts.Connection;

namespace SolveLix.CodeCruiser.Services.Update.Login
{
    public class SignInService : ISignInService
    {
        #region Fields

        /// <summary>
        /// Taken by both SignIn and the background attempt, so the dialog and the silent sign-in
        /// cannot authenticate at the same time.
        /// </summary>
        private readonly object _lock = new object();
        private readonly ISignInDialogViewModelFactory _signInDialogViewModelFactory;
        private readonly IWindowsService _windowsService;
        private readonly ISettingsService _settingsService;
        private readonly ISession _session;
        private readonly IUserTariffQueryCollectionManager _userTariffQueryCollectionManager;
        private string _email;

        #endregion

        #region Events

        /// <summary>
        /// Empty default handlers let these events be raised without a null check, even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler BeginSignIn = (a, d) => { };
        public event EventHandler EndSignIn = (a, d) => { };

        #endregion

        #region Constructors/destructor

        public SignInService(
            ISignInDialogViewModelFactory signInDialogViewModelFactory,
            IWindowsService windowsService,
            ISettingsService settingsService,
            ISession session,
            IUserTariffQueryCollectionManager userTariffQueryCollectionManager)
        {
            _signInDialogViewModelFactory = signInDialogViewModelFactory;
            _windowsService = windowsService;
            _settingsService = settingsService;
            _session = session;
            _userTariffQueryCollectionManager = userTariffQueryCollectionManager;
        }
        #endregion

        #region Properties

        public string Login
        {
            get; private set;
        }

        public string Password
        {
            get; private set;
        }

        public string Email => _email;

        public bool IsSignedIn => _session.IsAuthenticated;

        #endregion

        #region Implementation

        public bool SignIn()
        {
            lock (_lock)
            {
                if (_session.IsAuthenticated)
                {
                    return true;
                }

                var vm = _signInDialogViewModelFactory.Create();

                // The dialog calls back into SignInPressed, so authentication happens while the
                // dialog is still open, not after ShowDialog returns.
                vm.SignInPressed += SignInPressed;

                if (_windowsService.ShowDialog(vm) != DialogResult.OK)
                {
                    return false;
                }

                // With SavePassword off, ProtectPassword receives null, so no password is stored
                // in settings.
                SaveSettings(vm.Login, vm.SavePassword ? vm.Password : null, vm.SavePassword);

                return true;
            }
        }

        public void SignInAsync()
        {
            // Returns at once; the outcome is visible only through BeginSignIn/EndSignIn,
            // IsSignedIn and the Login and Email properties.
            new Thread(SignInAsyncThread) { IsBackground = true }.Start();
        }

        public void SignOut()
        {
            _session.Reset();
            // Keeps the last login in settings but clears the stored password and turns password
            // saving off.
            SaveSettings(Login, null, false);
        }

        #endregion

        #region Implementation

        private void SignInPressed(object sender, SignInPressedEventArgs signInPressedEventArgs)
        {
            var vm = (SignInDialogViewModel) sender;
            string errorMessage;
            // _email is the out target, so SignInImpl sets it to null at the start and a failed
            // attempt leaves Email empty.
            bool signedIn = SignInImpl(vm.Login, vm.Password, out _email, out errorMessage);
            signInPressedEventArgs.SignedIn = signedIn;
            signInPressedEventArgs.ErrorMessage = errorMessage;
            if (!signedIn)
            {
                return;
            }

            Login = vm.Login;
            Password = vm.Password;
        }

        private void SignInAsyncThread()
        {
            lock (_lock)
            {
                if (_session.IsAuthenticated)
                {
                    // This return comes before the try, so neither BeginSignIn nor EndSignIn is
                    // raised when already signed in.
                    return;
                }

                try
                {
                    BeginSignIn(this, EventArgs.Empty);

                    var vm = _signInDialogViewModelFactory.Create();

                    // Without a saved password there are no credentials to try, so it stops here;
                    // the finally block still raises EndSignIn.
                    if (!vm.SavePassword)
                    {
                        return;
                    }

                    string errorMessage;
                    if (!SignInImpl(vm.Login, vm.Password, out _email, out errorMessage))
                    {
                        return;
                    }

                    Login = vm.Login;
                    Password = vm.Password;
                }
                finally
                {
                    EndSignIn(this, EventArgs.Empty);
                }
            }
        }

        private bool SignInImpl(string login, string password, out string email, out string errorMessage)
        {
            email = null;
            try
            {
                if (!_session.Authenticate(login, password, out errorMessage))
                {
                    return false;
                }

                // The email comes from the first user tariff object, or is null when the query
                // returns none.
                email = _userTariffQueryCollectionManager.GetAllObjects().ToArray().FirstOrDefault()?.SysUser_EMail;
                return true;
            }
            catch (Exception exc)
            {
                // Any exception from authenticating or from the tariff query becomes a false
                // result carrying the exception message.
                errorMessage = exc.Message;
                return false;
            }
        }

        private void SaveSettings(string login, string password, bool savePasword)
        {
            _settingsService.SignIn.Login = login;
            _settingsService.SignIn.ProtectPassword(password);
            _settingsService.SignIn.SavePassword = savePasword;
            _settingsService.SaveSettings(_settingsService.SignIn);
        }

        #endregion
    }
}
