using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    /// <summary>
    /// Typed key; the new Fields hides the base one, so the result depends on the static type it is
    /// read through.
    /// </summary>
    public interface IEntityKey<out T> : IEntityKey
    {
        new IEnumerable<T> Fields { get; }
    }

    /// <summary>
    /// Key of an entity: the fields it is made of, how many there are, and whether it is a classic
    /// key.
    /// </summary>
    public interface IEntityKey
    {
        /// <summary>
        /// Gets the fields.
        /// </summary>
        IEnumerable<IEntityField> Fields { get; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is classic.
        /// </summary>
        bool IsClassic { get; }
    }
}
