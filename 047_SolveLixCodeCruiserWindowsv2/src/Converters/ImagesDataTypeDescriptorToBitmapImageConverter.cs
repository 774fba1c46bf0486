using System.Windows.Media;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Windows.Contracts.Images;
using IValueConverter = System.Windows.Data.IValueConverter;

namespace SolveLix.CodeCruiser.Windows.v2.Converters
{
	[System.Windows.Data.ValueConversion(typeof(DataTypeDescriptor), typeof(ImageSource))]
	public sealed class ImagesDataTypeDescriptorToBitmapImageConverter : ImageNameToBitmapImageConverter
	{
		/// <summary>
		/// Null, non-descriptor and empty-handle values give no image before the class is looked
		/// up.
		/// </summary>
		protected override string GetImageName(object value)
		{
			var descriptor = value as DataTypeDescriptor;
			if (descriptor == null || descriptor.Handle.IsEmpty)
				return null;

			return Types.GetFullName(GetImage(descriptor));
		}

		/// <summary>
		/// Single and collection variants of a class share one icon. Unlisted classes return null,
		/// which is still passed to Types.GetFullName.
		/// </summary>
		private static string GetImage(DataTypeDescriptor descriptor)
		{
			switch (descriptor.GetDataTypeClass())
			{
				case DataTypeClasses.SystemSimple:
				case DataTypeClasses.SystemComplex:
				case DataTypeClasses.SimpleTypeSetup:
				case DataTypeClasses.ComplexTypeSetup:
				case DataTypeClasses.Structure:
					return "data-type-system";

				case DataTypeClasses.Object:
				case DataTypeClasses.ObjectCollection:
					return "data-type-data-object";

				case DataTypeClasses.ObjectExternalSource:
				case DataTypeClasses.ObjectExternalSourceCollection:
					return "data-type-data-object-external-source";

				case DataTypeClasses.Query:
				case DataTypeClasses.QueryCollection:
					return "data-type-data-query";

				case DataTypeClasses.FileData:
					return "data-type-file-data";

				case DataTypeClasses.FileLink:
					return "data-type-file-link";

				case DataTypeClasses.Enum:
				case DataTypeClasses.FixedList:
					return "data-type-enum";

				case DataTypeClasses.EntityKey:
				case DataTypeClasses.EntityKeyCollection:
				case DataTypeClasses.EntityKeyList:
				// FixedListItem shares the entity-key icon, while FixedList shares the enum icon.
				case DataTypeClasses.FixedListItem:
					return "data-type-entity-key";

				case DataTypeClasses.Report:
					return "data-type-report";

				case DataTypeClasses.Static:
				case DataTypeClasses.StaticCollection:
					return "data-type-custom";

				default:
					return null;
			}

		}
	}
}
