using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    /// <summary>
    /// Extension helpers for <see cref="DomainFieldType"/>.
    /// </summary>
    public static class DomainFieldTypeExtensions
    {
        /// <summary>
        /// Lower-cased enum names as keys, giving case-insensitive lookup.
        /// </summary>
        private static readonly Dictionary<string, DomainFieldType> Dict = Enum.GetValues(typeof(DomainFieldType))
            .Cast<DomainFieldType>()
            .ToDictionary(v => v.ToString().ToLowerInvariant(), v => v);

        /// <summary>
        /// Serializes a nullable <see cref="DomainFieldType"/> to its stored string representation.
        /// Returns null when the value is null.
        /// </summary>
        public static string Serialize(this DomainFieldType? value)
        {
            // This nullable overload writes all-lowercase, e.g. "primarykey", unlike the
            // non-nullable one's camelCase; both parse back through Deserialize because it
            // lowercases. Unknown is written here, not mapped to null.
            return value.HasValue
                ? value.ToString().ToLowerInvariant()
                : null;
        }

        /// <summary>
        /// Serializes a <see cref="DomainFieldType"/> to its stored string representation (camel-cased enum name).
        /// </summary>
        public static string Serialize(this DomainFieldType value)
        {
            if (value == DomainFieldType.Unknown)
                return null;

            return value.ToString().ToCamelCase();
        }

        /// <summary>
        /// Deserializes a string value into a <see cref="DomainFieldType"/>.
        /// Matching is case-insensitive and tolerant of null/empty values.
        /// Returns <see cref="DomainFieldType.Secondary"/> when null/empty or not matched.
        /// </summary>
        public static DomainFieldType Deserialize(string value)
        {
            // Default for missing or unmatched input is Secondary, not Unknown, unlike
            // DomainEntityTypeExtensions.
            if (string.IsNullOrWhiteSpace(value))
                return DomainFieldType.Secondary;

            return Dict.TryGetValue(value.ToLowerInvariant(), out var result)
                ? result
                : DomainFieldType.Secondary;
        }
    }
}
