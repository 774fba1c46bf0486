using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SolveLix.Database.Oracle.Types
{
    /// <summary>
    /// Finds Oracle type descriptors by type name and by name or alias as the server
    /// writes it (case, size arguments and extra blanks ignored: "TIMESTAMP(6)  WITH TIME ZONE" is "timestamp with time zone").
    /// </summary>
    public sealed class SystemTypeHelper<TDescriptor> : ISystemTypeHelper, IEnumerable<TDescriptor>
        where TDescriptor : class, ISystemTypeDescriptor
    {
        private readonly Dictionary<string, TDescriptor> _byType = new();
        private readonly Dictionary<string, TDescriptor> _byName = new();
        private readonly Func<SystemTypeDescriptor, TDescriptor> _convert;

        public SystemTypeHelper(Func<SystemTypeDescriptor, TDescriptor> convert)
        {
            _convert = convert ?? throw new ArgumentNullException(nameof(convert));
        }

        private static string Normalize(string value)
        {
            value = Regex.Replace(value.Trim().ToLowerInvariant(), @"\([^)]*\)", string.Empty);
            return Regex.Replace(value, @"\s+", " ").Trim();
        }

        /// <summary>Type name first, then name or alias; an unknown type throws.</summary>
        public TDescriptor GetDescriptorByType(string type)
        {
            if (string.IsNullOrWhiteSpace(type)) throw new ArgumentNullException(nameof(type));

            return _byType.TryGetValue(type, out var value) || _byName.TryGetValue(Normalize(type), out value)
                ? value
                : throw new KeyNotFoundException($"Type '{type}' not registered in Oracle system types.");
        }

        /// <summary>Null when the name is unknown.</summary>
        public TDescriptor GetDescriptorByName(string name) => _byName.TryGetValue(Normalize(name), out var value) ? value : null;

        void ISystemTypeHelper.AddDescriptor(SystemTypeDescriptor descriptor, List<string> names)
        {
            var converted = _convert(descriptor);
            _byType.Add(descriptor.TypeName, converted);
            foreach (var name in names ?? []) _byName.Add(Normalize(name), converted);
        }

        public IEnumerator<TDescriptor> GetEnumerator() => _byType.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
