/*
 * Maps a CompareStatus value to an image name in the CompareStatuses group for the base image
 * converter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;
using SolveLix.Compare.Contracts;
using SolveLix.Windows.Contracts.Images;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(CompareStatus), typeof(ImageSource))]
	public sealed class ImagesCompareStatusToBitmapImageConverter : ImageNameToBitmapImageConverter
	{
		protected override string GetImageName(object value)
		{
			if (value == null)
				return null;

			// A null value gets no name, but any other value must unbox to CompareStatus or the
			// cast throws.
			var status = (CompareStatus)value;
			return CompareStatuses.GetFullName(GetImage(status));
		}

		private static string GetImage(CompareStatus status)
		{
			switch (status)
			{
				// Unlike the chart converter, None has its own image; unlisted values throw
				// ArgumentOutOfRangeException.
				case CompareStatus.None:
					return "none";

				case CompareStatus.Equal:
					return "equal";
				case CompareStatus.NonEqual:
					return "non-equal";
				case CompareStatus.Added:
					return "added";
				case CompareStatus.Removed:
					return "removed";
				case CompareStatus.Ignored:
					return "ignored";
				default:
					throw new ArgumentOutOfRangeException("status", status, null);
			}
		}
	}
}
