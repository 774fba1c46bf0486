/*
 * Value type pairing a column name with a Sorting value, compared on both fields, so two instances
 * are equal only when name and sorting match.
 */
using System;

using BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks;

namespace BusinessFramework.Client.Contracts.Screens.DataBlocks
{
    public struct SortingColumn : IEquatable<SortingColumn>
    {
        public SortingColumn(string name, Sorting sorting)
        {
            // Assigning this first initializes the struct, which older C# rules require before
            // auto-property setters can be called in a constructor.
            this = new SortingColumn();
            Name = name;
            Sorting = sorting;
        }

        public string Name { get; private set; }

        public Sorting Sorting { get; private set; }

        public bool Equals(SortingColumn other)
        {
            return string.Equals(Name, other.Name) && Sorting == other.Sorting;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            return obj is SortingColumn && Equals((SortingColumn) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The name hash is multiplied by 397, with overflow allowed, then XORed with the
                // Sorting value as an int; equal instances therefore give equal hashes.
                return (Name.GetHashCode()*397) ^ (int) Sorting;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}", Name, Sorting);
        }
    }
}
