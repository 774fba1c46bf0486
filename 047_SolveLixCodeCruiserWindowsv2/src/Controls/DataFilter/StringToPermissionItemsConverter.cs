/*
 * Converts, for data binding, between a packed permission string and an array of permission items
 * chosen from a fixed set given at construction. Convert parses the string against that set;
 * ConvertBack packs the selected items back into a string.
 */
using JetBrains.Annotations;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter
{
    public class StringToPermissionItemsConverter : IValueConverter
    {
        #region Fields

        private readonly IReadOnlyCollection<PermissionFilterItem> _allItems;

        #endregion


        #region Constructor

        public StringToPermissionItemsConverter(IReadOnlyCollection<PermissionFilterItem> allItems)
        {
            _allItems = allItems;
        }

        #endregion


        #region IValueConverter interface implementation

        [CanBeNull]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values count as empty and give null.
            var str = value as string;

            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            // When the set is null or empty Parse also returns null, so the conditional call below
            // passes that null on.
            var allItems = GetAllItems();

            if (allItems == null)
            {
                return null;
            }

            // Parse already returns an array; ToArray hands back a fresh copy.
            return PermissionFilterItem.Parse(str, allItems)?.ToArray();
        }

        IReadOnlyCollection<PermissionFilterItem> GetAllItems()
        {
            return _allItems;
        }

        [CanBeNull]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not enumerable converts back to null.
            var enumerable = value as IEnumerable;

            if (enumerable == null)
            {
                return null;
            }

            // Cast throws InvalidCastException once it meets an element that is not a
            // PermissionFilterItem.
            return PermissionFilterItem.GetCompile(enumerable.Cast<PermissionFilterItem>());
        }

        #endregion
    }
}
