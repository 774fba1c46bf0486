using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    /// <summary>
    /// Extension helpers for <see cref="DomainEntityType"/>.
    /// </summary>
    public static class DomainEntityTypeExtensions
    {
        /// <summary>
        /// Keys are lower-cased enum names so Deserialize can match any casing; two members
        /// differing only by case would make this initializer throw.
        /// </summary>
        private static readonly Dictionary<string, DomainEntityType> Dict = Enum.GetValues(typeof(DomainEntityType))
            .Cast<DomainEntityType>()
            .ToDictionary(v => v.ToString().ToLowerInvariant(), v => v);

        /// <summary>
        /// Serializes a <see cref="DomainEntityType"/> to its stored string representation (camel-cased enum name).
        /// </summary>
        /// <param name="value">Enum value to serialize.</param>
        /// <returns>Serialized string value (e.g. "aggregateRoot"). Returns null for unknown.</returns>
        public static string Serialize(this DomainEntityType value)
        {
            // Unknown is never stored; it comes back from Deserialize for null, blank or unmatched
            // input.
            if (value == DomainEntityType.Unknown)
                return null;

            // Round-trips: "aggregateRoot" lowercases to the same key as the enum name.
            return value.ToString().ToCamelCase();
        }

        /// <summary>
        /// Deserializes a string value into a <see cref="DomainEntityType"/>.
        /// Matching is case-insensitive and tolerant of null/empty values.
        /// </summary>
        /// <param name="value">Stored string value (may be null or an enum name with different casing).</param>
        /// <returns>Corresponding DomainEntityType; returns <see cref="DomainEntityType.Unknown"/> when not matched.</returns>
        public static DomainEntityType Deserialize(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return DomainEntityType.Unknown;

            return Dict.TryGetValue(value.ToLowerInvariant(), out var result)
                ? result
                : DomainEntityType.Unknown;
        }
    }
}
