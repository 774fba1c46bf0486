/*
 * An entity backed by a table; its Key and Fields are table entity fields, each of which carries a
 * column name.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface ITableEntity: IEntity
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        IEnumerable<ITableEntityField> Key { get; }

        IEnumerable<ITableEntityField> Fields { get; }
    }
}
