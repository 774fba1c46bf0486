/*
 * Two container contracts: one exposes data objects and the other external-source data objects,
 * each as an enumerable sequence.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution
{
    public interface IDataObjectContainer
    {
        IEnumerable<IDataObject> DataObjects { get; }
    }
    
    public interface IExternalSourceDataObjectContainer
    {
        IEnumerable<IExternalSourceDataObject> ExternalSourceDataObjects { get; }
    }
}
