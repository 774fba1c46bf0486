/*
 * Wraps a sorting data item as a bindable list entry whose direction can be toggled, and pushes
 * its checked state and order back into the wrapped data. On the data, Unspecified doubles as the
 * unchecked marker: CheckChanged writes the local direction or Unspecified, and the Sorting setter
 * forwards a direction only while the data is not Unspecified. Equality and hashing delegate to
 * the wrapped data.
 */
using System;
using SolveLix.Common.Data;
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.Controls
{
    public class SortingItem : NotifyObject, ISortingItem, ICheckedListItem, IOrderedCheckedListItem, IEquatable<SortingItem>
    {
        private readonly IOrderedSortingItem? _orderedData;
        private readonly ISortingItem _data;
        private Sorting _sorting;

        public SortingItem(ISortingItem data)
        {
            _data = data;
            // Null when the data lacks ordering support, in which case OrderChanged does nothing.
            _orderedData = data as IOrderedSortingItem;
            // Unchecked data is shown as Ascending, and the setter's guard leaves the data itself
            // Unspecified.
            Sorting = _data.Sorting != Sorting.Unspecified ? _data.Sorting : Sorting.Ascending;
        }

        public ISortingItem Data => _data;

        public Sorting Sorting
        {
            get => _sorting;
            set
            {
                _sorting = value;
                // Forwarding only while checked keeps a direction change on an unchecked item from
                // checking it.
                if (_data.Sorting != Sorting.Unspecified)
                {
                    _data.Sorting = _sorting;
                }
                OnPropertyChanged(nameof(Sorting));
            }
        }

        public bool IsAscending
        {
            get { return Sorting == Sorting.Ascending; }
            set
            {
                // Both flags are raised because each is the complement of the other.
                Sorting = value ? Sorting.Ascending : Sorting.Descending;
                OnPropertyChanged(nameof(IsAscending));
                OnPropertyChanged(nameof(IsDescending));
            }
        }

        public bool IsDescending
        {
            get { return Sorting == Sorting.Descending; }
            set
            {
                Sorting = value ? Sorting.Descending : Sorting.Ascending;
                OnPropertyChanged(nameof(IsDescending));
                OnPropertyChanged(nameof(IsAscending));
            }
        }

        public void CheckChanged(bool newValue)
        {
            // Unchecking writes Unspecified but keeps _sorting, so rechecking a Descending item
            // restores Descending.
            _data.Sorting = newValue ? Sorting : Sorting.Unspecified;
        }

        public void OrderChanged(int orderIndex)
        {
            if (_orderedData != null)
            {
                _orderedData.SortingOrder = orderIndex;
            }
        }

        public bool Equals(SortingItem? other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return _data.Equals(other._data);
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
            // The exact type comparison means an instance of a derived type never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SortingItem) obj);
        }

        public override int GetHashCode()
        {
            return _data.GetHashCode();
        }
    }
}
