/*
 * Serves common and sign-in metadata plus typed settings; GetSettingsData and ResetToDefault need
 * a parameterless constructor, and SettingsChanged notifies subscribers.
 */
using System;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    public interface ISettingsService
    {
        SettingsMetadata Common { get; }
        SignInMetadata SignIn { get; }

        void Save();
        T GetSettingsData<T>() where T : ISettingsData, new();
        void ResetToDefault<T>() where T : ISettingsData, new();
        void SaveSettings<T>(T settings) where T : ISettingsData;
        event EventHandler SettingsChanged;
    }
}
