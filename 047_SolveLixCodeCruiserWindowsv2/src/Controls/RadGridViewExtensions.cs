/*
 * Rebuilds a grid's column collection so that extra columns described by ExtraGridColumn entries
 * sit at a chosen position. Columns added by an earlier call are recognised by a shared tag object
 * and dropped first, so repeated calls replace them rather than stack them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Controls
{
	public static class RadGridViewExtensions
	{
		/// <summary>
		/// Compared by reference; only columns built here carry this marker.
		/// </summary>
		private static readonly object ExtraColumnTag = new object();

		public static void InitializeExtraColumns(this GridViewColumnCollection collection, int insertIndex, ExtraGridColumn[] columns)
		{
			var currentColumns = collection.Cast<GridViewColumn>().Where(c => c.Tag != ExtraColumnTag).ToList();

			var index = insertIndex;

			foreach (var newColumn in columns)
			{
				var column = new GridViewDataColumn
				{
					Header = newColumn.DisplayName,
					IsReadOnly = newColumn.IsReadOnly,
					DataMemberBinding = new System.Windows.Data.Binding(newColumn.BindingPropertyName) { Mode = newColumn.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay },
					Width = new GridViewLength(0, GridViewLengthUnitType.Auto),
					Tag = ExtraColumnTag
				};

				currentColumns.Insert(index, column);

				index++;
			}

			collection.Clear();
			collection.AddRange(currentColumns);
		}
	}
}
