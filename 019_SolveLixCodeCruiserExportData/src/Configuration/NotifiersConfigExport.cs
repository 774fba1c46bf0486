/*
 * Presents notifiers under the export name "web.notifiers". Has reports whether any notifier of a
 * type exists. The Email, Sms and Custom properties filter the collection by type and wrap each
 * notifier, so its settings are read as the matching concrete class.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Configuration
{
    [ConfigExportImportFormat]
    public sealed class NotifiersConfigExport : NamedTextTransformExportData
    {
        public NotifiersConfigExport(IReadOnlyCollection<INotifier> notifiers) : base("web.notifiers")
        {
            Notifiers = notifiers;
        }

        public IReadOnlyCollection<INotifier> Notifiers { get; private set; }

        public bool Has(NotifierType type) => Notifiers.Any(fs => fs.Type == type);

        public IEnumerable<NotifierConfigExport<EmailNotifierSettings>> Email => GetExports<EmailNotifierSettings>(NotifierType.Email);

        public IEnumerable<NotifierConfigExport<SmsNotifierSettings>> Sms => GetExports<SmsNotifierSettings>(NotifierType.Sms);

        public IEnumerable<NotifierConfigExport<CustomNotifierSettings>> Custom => GetExports<CustomNotifierSettings>(NotifierType.Custom);

        /// <summary>
        /// Evaluated lazily on each enumeration, so the results follow the collection's current
        /// contents and each pass creates new wrappers.
        /// </summary>
        private IEnumerable<NotifierConfigExport<T>> GetExports<T>(NotifierType type) where T : INotifierSettings
           => Notifiers.Where(fs => fs.Type == type).Select(fs => new NotifierConfigExport<T>(fs));

        public sealed class NotifierConfigExport<T> where T : INotifierSettings
        {
            private readonly INotifier _storage;

            public NotifierConfigExport(INotifier storage)
            {
                _storage = storage;
            }

            public string Name { get => _storage.Name; }

            /// <summary>
            /// The cast runs on every read; a non-null Settings object that is not a T throws
            /// InvalidCastException.
            /// </summary>
            public T Settings { get => (T)_storage.Settings; }
        }
    }
}
