/*
 * Carries a sign-in handler's result back to the dialog: success flag and optional error.
 */
#nullable enable
using System;

namespace SolveLix.CodeCruiser.ViewModels.SignIn;

public class SignInPressedEventArgs : EventArgs
{
    public bool SignedIn { get; set; }

    public string? ErrorMessage { get; set; }
}
