/*
 * Indexes the injected wizard initializations by their Name and returns the one for a typed wizard
 * name, cast to the matching generic interface.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Wizards;

namespace BusinessFramework.Client.Common.Services
{
    public sealed class WizardInitializationService : IWizardInitializationService
    {
        private readonly Dictionary<string, IWizardInitialization> _dict;

        public WizardInitializationService(IEnumerable<IWizardInitialization> initializations)
        {
            // ToDictionary throws ArgumentException at construction if two initializations share a
            // name.
            _dict = initializations.ToDictionary(i => i.Name);
        }

        public IWizardInitialization<TEntity> GetInitialization<TEntity>(WizardName<TEntity> wizardName)
        {
            // The cast throws InvalidCastException if the object registered under that name does
            // not implement the interface for this entity type.
            return (IWizardInitialization<TEntity>)GetInitialization(wizardName.Name);
        }

        public IWizardInitialization<TEntity, TParameters> GetInitialization<TEntity, TParameters>(WizardName<TEntity, TParameters> wizardName)
        {
            return (IWizardInitialization<TEntity, TParameters>)GetInitialization(wizardName.Name);
        }

        private IWizardInitialization GetInitialization(string name)
        {
            // An unknown name throws KeyNotFoundException; there is no null fallback.
            return _dict[name];
        }
    }
}
