/*
 * Value key that identifies an advanced type by a name plus an ordered list of generic argument
 * handles. It serializes as adv:Name<arg1, arg2>, and two keys are equal when their names match
 * and their arguments match one by one in order.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class AdvDataTypeKey : IEquatable<AdvDataTypeKey>
    {
        public AdvDataTypeKey(string name, params DataTypeHandle[] genericArgs)
        {
            Name = name;
            // A null argument array becomes empty, so GenericArgs is never null and a key with no
            // arguments serializes as adv:Name<>.
            GenericArgs = genericArgs ?? Array.Empty<DataTypeHandle>();
        }

        public string Name { get; }
        public IReadOnlyCollection<DataTypeHandle> GenericArgs { get; }

        public string GetSerializationName(IDataTypeManager typeManager)
        {
            var args = string.Join(", ", GenericArgs.Select(x => x.GetSerializationName(typeManager)));
            return $"adv:{Name}<{args}>";
        }

        public bool Equals(AdvDataTypeKey other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Name, other.Name)
                && GenericArgs.SequenceEqual(other.GenericArgs);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is AdvDataTypeKey k && Equals(k);
        }

        /// <summary>
        /// Hashes only the name; keys that differ just in generic arguments share a bucket and are
        /// told apart by Equals.
        /// </summary>
        public override int GetHashCode() => Name.GetHashCode();
    }
}
