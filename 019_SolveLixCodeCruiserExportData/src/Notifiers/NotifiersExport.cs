/*
 * Exposes the module's notifiers to a named "Notifiers" text transform, grouped by NotifierType.
 * Email, Sms and Custom each filter the stored collection by type and wrap every match in a
 * NotifierConfigExport whose Settings is cast to the matching settings class. These sequences are
 * lazy, so each enumeration re-reads the collection as stored.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Notifiers
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class NotifiersExport : NamedTextTransformExportData
    {
        public NotifiersExport(IReadOnlyCollection<INotifier> notifiers, INotifier systemNotifier)
            : base("Notifiers")
        {
            Notifiers = notifiers;
            // A missing system notifier yields the literal text "null", not a null reference.
            SystemNotifierName = systemNotifier is not null
                ? systemNotifier.Name
                : "null";
        }

        public IReadOnlyCollection<INotifier> Notifiers { get; private set; }

        public bool Has(NotifierType type)
        {
            // Returns false for an empty collection.
            return Notifiers.Any(fs => fs.Type == type);
        }

        public string SystemNotifierName { get; set; }

        public IEnumerable<NotifierConfigExport<EmailNotifierSettings>> Email =>
            GetExports<EmailNotifierSettings>(NotifierType.Email);

        public IEnumerable<NotifierConfigExport<SmsNotifierSettings>> Sms =>
            GetExports<SmsNotifierSettings>(NotifierType.Sms);

        public IEnumerable<NotifierConfigExport<CustomNotifierSettings>> Custom =>
            GetExports<CustomNotifierSettings>(NotifierType.Custom);

        /// <summary>
        /// The type and T must agree. A notifier of that type whose Settings is not a T throws
        /// InvalidCastException only when Settings is read, not here.
        /// </summary>
        private IEnumerable<NotifierConfigExport<T>> GetExports<T>(NotifierType type)
            where T : INotifierSettings
        {
            return Notifiers
                .Where(fs => fs.Type == type)
                .Select(fs => new NotifierConfigExport<T>(fs));
        }

        public sealed class NotifierConfigExport<T> where T : INotifierSettings
        {
            private readonly INotifier _storage;

            public NotifierConfigExport(INotifier storage)
            {
                _storage = storage;
            }

            public string Name => _storage.Name;

            public T Settings => (T)_storage.Settings;
        }
    }
}
