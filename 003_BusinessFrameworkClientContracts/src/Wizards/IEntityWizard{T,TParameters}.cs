/*
 * Entity wizard that also receives a parameters value through SetParameters.
 */
using System;

namespace BusinessFramework.Client.Contracts.Wizards
{
    public interface IEntityWizard<in T, in TParameters> : IEntityWizard<T>, IDisposable
    {
        void SetParameters(TParameters value);
    }
}
