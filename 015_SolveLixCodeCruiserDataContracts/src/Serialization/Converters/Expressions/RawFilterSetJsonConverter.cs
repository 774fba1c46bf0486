/*
 * Stores a FilterSet compactly. Read accepts JSON for any FilterComponent and wraps a lone Filter
 * into a new one-filter set. Write collapses chains of single-child sets. A set whose only child
 * is a Filter is written as just that filter, which Read wraps back. Both directions delegate to
 * JsonSerializer with the same options, so the Filter and FilterSet converters decide the actual
 * JSON. The converter is applied through RawFilterSetJsonConverterAttribute.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions
{
    internal sealed class RawFilterSetJsonConverter : JsonConverter<FilterSet>
    {
        /// <summary>
        /// Compares by instance identity, ignoring any Equals or GetHashCode override on FilterSet,
        /// so the visited set detects the same object seen twice.
        /// </summary>
        private sealed class FilterSetReferenceEqualityComparer : IEqualityComparer<FilterSet>
        {
            public bool Equals(FilterSet? x, FilterSet? y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(FilterSet obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }

            internal static readonly FilterSetReferenceEqualityComparer Instance = new FilterSetReferenceEqualityComparer();
        }
        #region Overrides of JsonConverter<FilterSet>

        /// <inheritdoc />
        public override FilterSet? Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            // Deserializes as the base FilterComponent, so the converter for that type decides the
            // concrete result.
            var filterComponent = JsonSerializer.Deserialize<FilterComponent>(ref reader, options);

            // A lone Filter becomes a FilterSet containing it, and a FilterSet is returned as is.
            // Any other result, including null, throws ArgumentOutOfRangeException.
            return filterComponent switch
            {
                Filter f => new FilterSet { Filters = { f } },
                FilterSet s => s,
                _ => throw new ArgumentOutOfRangeException(nameof(filterComponent))
            };
        }

        /// <inheritdoc />
        public override void Write(Utf8JsonWriter writer, FilterSet? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // Tracks visited filters to sustain reference equality in the cycle breaking-down loop
            var visited = new HashSet<FilterSet>(FilterSetReferenceEqualityComparer.Instance);

            // Break cycles and inline arrays
            while (value.Filters.Count == 1 && value.Filters[0] is FilterSet set && visited.Add(value))
            {
                // For S1=[S2], S2=[S3], S3=[f], two passes reach S3, and the loop stops because f
                // is not a set. For S1=[S1], the second pass fails visited.Add and the loop stops
                // on S1.
                value = set;
            }


            // A one-filter set is written as the bare filter, the form Read wraps back into a set.
            if (value.Filters.Count == 1 && value.Filters[0] is Filter filter)
            {
                JsonSerializer.Serialize(writer, filter, options);
            }
            else
            {
                // Sets with zero or several children, or a loop stopped by the cycle check, are
                // serialized as a full set.
                JsonSerializer.Serialize(writer, value, options);
            }
        }

        #endregion
    }

    /// <summary>
    /// Put this attribute on a FilterSet member to use the compact form.
    /// </summary>
    public sealed class RawFilterSetJsonConverterAttribute : JsonConverterAttribute
    {
        public RawFilterSetJsonConverterAttribute()
            : base(typeof(RawFilterSetJsonConverter))
        {
        }
    }
}
