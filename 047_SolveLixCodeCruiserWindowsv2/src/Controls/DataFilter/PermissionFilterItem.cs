/*
 * Pairs a global permission with a display name and converts between a list of such items and a
 * packed string. GetCompile packs the items' permissions by unique name; Parse splits a packed
 * string and looks each token up among the available items. Default, the all-default struct, marks
 * tokens that found no match so Parse can drop them.
 */
using System;

using JetBrains.Annotations;

using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter
{
    public struct PermissionFilterItem : IEquatable<PermissionFilterItem>
    {
        /// <summary>
        /// Never assigned, so it equals default(PermissionFilterItem), which is what FirstOrDefault
        /// returns when nothing matches.
        /// </summary>
        public static readonly PermissionFilterItem Default;

        /// <summary>
        /// Returns null for a null sequence; an empty sequence is still passed on to be packed.
        /// </summary>
        public static string GetCompile(IEnumerable<PermissionFilterItem> permissions)
        {
            if (permissions != null)
            {
                return PermissionsExpressionLink.PackValueStr(permissions.Select(p => p.Value), UniqueIndexType.UniqueName);
            }

            return null;
        }

        /// <summary>
        /// Returns null when the string is empty or no items are available, so callers cannot tell
        /// these cases apart from each other.
        /// </summary>
        public static PermissionFilterItem[] Parse(string value, IReadOnlyCollection<PermissionFilterItem> avaliablePermissions)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            if (avaliablePermissions == null || avaliablePermissions.Count == 0)
            {
                return null;
            }

            // Empty tokens are removed by the split, and tokens with no match become Default and
            // are filtered out. For example, tokens "A" and "X", where only "A" matches an item's
            // unique name, give a single-element array. A token that repeats yields its item
            // twice.
            return value.Split(PermissionsExpressionLink.SeparatorArr, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => avaliablePermissions.FirstOrDefault(item => item.Value.GetUniqueIndex(UniqueIndexType.UniqueName) == v))
                .Where(item => !item.Equals(Default)).ToArray();
        }

        public PermissionFilterItem(GlobalPermission value, string displayName)
        : this()
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Private, so only this struct's own packing and matching code reaches the permission.
        /// </summary>
        GlobalPermission Value { get; set; }

        #region Equals and GetHashCode implementation

        public bool Equals(PermissionFilterItem other)
        {
            // Both the display name and the permission must match; the name comparison is ordinal.
            return string.Equals(DisplayName, other.DisplayName) && Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is PermissionFilterItem && Equals((PermissionFilterItem)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by the prime 397 before the XOR spreads the name's hash so that
                // swapped values rarely collide; unchecked lets the product wrap instead of
                // throwing.
                return (DisplayName.GetHashCode() * 397) ^ Value.GetHashCode();
            }
        }

        #endregion
    }
}
