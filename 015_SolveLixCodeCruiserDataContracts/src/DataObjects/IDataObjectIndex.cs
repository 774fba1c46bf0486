using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    /// <summary>
    /// An index of a data object over some of its plain properties.
    /// </summary>
    public interface IDataObjectIndex : IEntityIndex
    {
        IEnumerable<IPlainDataObjectProperty> Fields { get; }
    }
}
