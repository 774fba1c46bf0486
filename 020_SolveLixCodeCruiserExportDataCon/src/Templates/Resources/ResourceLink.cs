/*
 * Pairs a key object with a postfix string into a value that is compared by key reference and
 * postfix text.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources
{
    using System;

    public struct ResourceLink : IEquatable<ResourceLink>
    {
        public ResourceLink(object key, string postfix)
            : this()
        {
            Key = key;
            // A null postfix is stored as empty, because GetHashCode calls Postfix.GetHashCode
            // directly.
            Postfix = postfix ?? String.Empty;
        }

        private object Key { get; set; }
        private string Postfix { get; set; }

        public bool Equals(ResourceLink other)
        {
            // Key is compared with == on object, which is reference equality. Two separately boxed
            // equal numbers therefore count as different keys.
            return Key == other.Key && Equals(Postfix, other.Postfix);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is ResourceLink && Equals((ResourceLink)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Here 397 spreads the key's hash before the XOR, and unchecked lets the multiply
                // wrap instead of throwing.
                return (Key.GetHashCode() * 397) ^ Postfix.GetHashCode();
            }
        }
    }
}
