/*
 * Base for settings stores: derived classes supply typed load, save and reset, while this class
 * caches the common and sign-in settings and saves both together. Derived classes must call
 * Initialize before Common, SignIn or Save are used; until then both are null.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Xml.Serialization;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    public abstract class SettingsServiceBase : ISettingsService
    {
        private SettingsMetadata _commonMetadata;
        private SignInMetadata _signInMetadata;

        /// <summary>
        ///     resets specified settings data to its default values
        /// </summary>
        public abstract void ResetToDefault<T>() where T : ISettingsData, new();

        /// <summary>
        ///     loads setting data specified by its type
        /// </summary>
        public abstract T GetSettingsData<T>() where T : ISettingsData, new();

        /// <summary>
        ///     saves settings data
        /// </summary>
        public abstract void SaveSettings<T>(T settings) where T : ISettingsData;

        /// <summary>
        /// Loads both cached objects through the abstract GetSettingsData, so the derived class
        /// must already be able to load when it calls this.
        /// </summary>
        protected void Initialize()
        {
            _commonMetadata = GetSettingsData<SettingsMetadata>();
            _signInMetadata = GetSettingsData<SignInMetadata>();
        }

        public SettingsMetadata Common => _commonMetadata;
        public SignInMetadata SignIn => _signInMetadata;

        /// <summary>
        /// Common settings are saved first; an exception there means the sign-in settings are not
        /// saved.
        /// </summary>
        public void Save()
        {
            SaveSettings(_commonMetadata);
            SaveSettings(_signInMetadata);
        }

        /// <summary>
        /// The field: targets keep the backing delegate out of binary and XML serialization;
        /// Browsable hides the event from property grids.
        /// </summary>
        [field: NonSerialized]
        [field: XmlIgnore]
        [Browsable(false)]
        public event EventHandler SettingsChanged;

        protected virtual void RaiseSettingsChanged()
        {
            // CompareExchange with null and null reads the delegate atomically without changing
            // it, so a handler removed on another thread cannot null it between the check and the
            // invoke.
            var evnt = Interlocked.CompareExchange(ref SettingsChanged, null, null);

            evnt?.Invoke(this, new EventArgs());
        }
    }
}
