/*
 * Common base for the per-kind notifier settings wrappers: it holds the typed settings model
 * read-only for subclasses and makes ToString return the same resource text for every kind.
 */
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers.Settings
{
    public abstract class NotifierSettingsProperties<T> : NotifyObject, INotifierSettingsProperties where T : INotifierSettings
    {
        private readonly T _model;

        protected NotifierSettingsProperties(T model)
        {
            _model = model;
        }

        protected T Model => _model;

        public override string ToString()
        {
            return DisplayResources.NotifierSettings;
        }
    }
}
