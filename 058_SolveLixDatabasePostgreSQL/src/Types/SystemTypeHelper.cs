/*
 * Keeps registered type descriptors in three dictionaries: one keyed by exact type name, one by
 * NativeTypes value, and one by normalized script name and aliases. AddDescriptor converts each
 * incoming SystemTypeDescriptor with the function given to the constructor and stores the
 * converted result in all three. Lookups by type try the exact name first and fall back to the
 * normalized name; lookups by name always normalize. Enumeration yields one descriptor per
 * registered type name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SolveLix.Database.PostgreSQL.Types
{
    public class SystemTypeHelper<TDescriptor>
        : ISystemTypeHelper, IEnumerable<TDescriptor>
        where TDescriptor : class, ISystemTypeDescriptor
    {
        private readonly Dictionary<string, TDescriptor> _indexSearchDictionary;
        private readonly Dictionary<NativeTypes, TDescriptor> _nativeSearchDictionary;
        private readonly Dictionary<string, TDescriptor> _nameSearchDictionary;
        private readonly Func<SystemTypeDescriptor, TDescriptor> _convertMethod;

        /// <summary>
        /// Lowercases, drops parenthesized parts and collapses whitespace, so "Character
        /// Varying(255)" becomes "character varying" and "numeric(10,2)" becomes "numeric"; empty
        /// parentheses are left in place.
        /// </summary>
        private static string NormalizeString(string value)
        {
            value = value.Trim().ToLowerInvariant();
            value = Regex.Replace(value, @"\([^)]+\)", string.Empty);
            value = Regex.Replace(value, @"\s+", " ");
            return value;
        }

        public SystemTypeHelper(Func<SystemTypeDescriptor, TDescriptor> convertMethod)
        {
            _convertMethod = convertMethod ?? throw new ArgumentNullException(nameof(convertMethod));
            _indexSearchDictionary = new Dictionary<string, TDescriptor>();
            _nativeSearchDictionary = new Dictionary<NativeTypes, TDescriptor>();
            _nameSearchDictionary = new Dictionary<string, TDescriptor>();
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a NativeTypes value that was never
        /// registered.
        /// </summary>
        public TDescriptor GetDescriptor(NativeTypes type)
        {
            return _nativeSearchDictionary[type];
        }

        /// <summary>
        /// "integer" hits the exact dictionary directly; "INT4" misses it, normalizes to "int4" and
        /// is found among the aliases.
        /// </summary>
        public TDescriptor GetDescriptorByType(string type)
        {
            if (string.IsNullOrWhiteSpace(type)) throw new ArgumentNullException(nameof(type));
            if (_indexSearchDictionary.TryGetValue(type, out var value))
            {
                return value;
            }

            var normalized = NormalizeString(type);
            if (_nameSearchDictionary.TryGetValue(normalized, out value))
            {
                return value;
            }

            throw new KeyNotFoundException($"Type '{type}' not registered in PostgreSQL system types.");
        }

        public TDescriptor GetDescriptorByName(string name)
        {
            // Returns null on a miss, since TDescriptor is constrained to a class.
            return _nameSearchDictionary.TryGetValue(NormalizeString(name), out var value) ? value : default;
        }

        public bool TryGetDescriptorByName(string name, out TDescriptor descriptor)
        {
            return _nameSearchDictionary.TryGetValue(NormalizeString(name), out descriptor);
        }

        /// <summary>
        /// Exact, case-sensitive match only, with no normalization fallback.
        /// </summary>
        public bool TryGetDescriptorByType(string type, out TDescriptor descriptor)
        {
            return _indexSearchDictionary.TryGetValue(type, out descriptor);
        }

        /// <summary>
        /// Keys are added in order with Dictionary.Add, so a duplicate type name, base type or
        /// normalized name throws, and any dictionaries filled earlier in the call keep the entry.
        /// </summary>
        void ISystemTypeHelper.AddDescriptor(SystemTypeDescriptor descriptor, List<string>? names)
        {
            if (descriptor == null) throw new ArgumentNullException(nameof(descriptor));
            var newDescriptor = _convertMethod.Invoke(descriptor);
            _indexSearchDictionary.Add(descriptor.TypeName, newDescriptor);
            if (!descriptor.IsDerived)
            {
                _nativeSearchDictionary.Add(descriptor.BaseType, newDescriptor);
            }

            if (names == null) return;
            foreach (var name in names)
            {
                _nameSearchDictionary.Add(NormalizeString(name), newDescriptor);
            }
        }

        /// <summary>
        /// Enumerates the exact-name dictionary, which holds each registered descriptor once.
        /// </summary>
        public IEnumerator<TDescriptor> GetEnumerator()
        {
            return _indexSearchDictionary.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
