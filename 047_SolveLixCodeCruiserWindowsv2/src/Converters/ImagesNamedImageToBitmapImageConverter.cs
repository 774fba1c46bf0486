/*
 * Takes the image name straight from a NamedImage and passes it on without a group prefix, unlike
 * the sibling converters.
 */
using System.Windows.Data;
using System.Windows.Media;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Windows.Contracts.Images;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[ValueConversion(typeof(NamedImage), typeof(ImageSource))]
	public sealed class ImagesNamedImageToBitmapImageConverter :
		ImageNameToBitmapImageConverter
	{
		protected override string GetImageName(object value)
		{
			if (value == null)
				return null;

            return ((NamedImage)value).Image;
		}

	}
}
