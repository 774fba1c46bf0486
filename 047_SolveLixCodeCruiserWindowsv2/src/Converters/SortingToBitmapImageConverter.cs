/*
 * Maps a Sorting value to a sort-direction glyph name in the ExplorerGlyphs group.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;
using SolveLix.Common.Data;
using SolveLix.Windows.Contracts.Images;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(Sorting), typeof(ImageSource))]
	internal class SortingToBitmapImageConverter : ImageNameToBitmapImageConverter
	{
		protected override string GetImageName(object value)
		{
			if (value == null)
				return null;

			// A non-Sorting value makes this unboxing cast throw.
			var sorting = (Sorting)value;

			string name;
			switch (sorting)
			{
				// None returns null without calling ExplorerGlyphs.GetFullName, so no arrow name
				// is produced; an unlisted value throws.
				case Sorting.None:
					return null;

				case Sorting.Ascending:
					name = "sort-ascending";
					break;

				case Sorting.Descending:
					name = "sort-descending";
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			return ExplorerGlyphs.GetFullName(name);
		}
	}
}
