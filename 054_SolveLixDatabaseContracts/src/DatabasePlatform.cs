/*
 * Immutable description of a database platform made of a name, a display name and an icon name.
 * Identity rests on Name alone: two instances with the same Name are equal and hash alike, even if
 * their display and icon names differ.
 */
using System;

namespace SolveLix.Database.Contracts
{
    [Serializable]
    public sealed class DatabasePlatform : IEquatable<DatabasePlatform>
    {
        public DatabasePlatform(string name, string displayName, string iconName)
        {
            Name = name;
            DisplayName = displayName;
            IconName = iconName;
        }

        public string Name { get; }
        public string DisplayName { get; }
        public string IconName { get; }

        public bool Equals(DatabasePlatform other)
        {
            if (other == null)
            {
                return false;
            }

            // string.Equals is ordinal and case-sensitive, so "X" and "x" count as different
            // platforms; Name must be non-null here.
            return ReferenceEquals(this, other) || Name.Equals(other.Name);
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is DatabasePlatform platform && Equals(platform);
        }

        /// <summary>
        /// Hashes only by Name so the hash agrees with Equals, which lets platforms serve as
        /// dictionary keys as DatabaseSwitcher does.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
