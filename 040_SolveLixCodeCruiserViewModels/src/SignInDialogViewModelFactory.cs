/*
 * Creates the sign-in dialog view model with the settings service, dialog commands and the
 * application IConfiguration. All three are resolved from the container on every Create call.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SignInDialogViewModelFactory : ISignInDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public SignInDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        SignIn.SignInDialogViewModel ISignInDialogViewModelFactory.Create()
        {
            // GetRequiredService throws InvalidOperationException if any of the three services,
            // including IConfiguration, is not registered.
            return new SignIn.SignInDialogViewModel(_provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Settings.ISettingsService>(), _provider.GetRequiredService<Contracts.Dialogs.ICodeCruiserDialogCommands>(), _provider.GetRequiredService<Microsoft.Extensions.Configuration.IConfiguration>());
        }
    }
}
