/*
 * Picks an icon name in the Types image group for a data type descriptor by folding the many data
 * type classes into a smaller set of icons. GetImage does the grouping, and GetImageName guards
 * the input and adds the group prefix.
 */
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
		protected override string GetImageName(object value)
		{
			// A non-descriptor value or an empty handle returns null before GetDataTypeClass is
			// called, so GetImage only sees descriptors that have a handle.
			var descriptor = value as DataTypeDescriptor;
			if (descriptor == null || descriptor.Handle.IsEmpty)
				return null;

			return Types.GetFullName(GetImage(descriptor));
		}

		/// <summary>
		/// Nullable and non-nullable variants of a class share one icon. Unlisted classes return null,
		/// which is still passed to Types.GetFullName.
		/// </summary>
		private static string GetImage(DataTypeDescriptor descriptor)
		{
			switch (descriptor.GetDataTypeClass())
			{
				// Primitive, object, advanced and void types all share the one system icon.
				case DataTypeClasses.Primitive:
				case DataTypeClasses.PrimitiveNullable:
				case DataTypeClasses.Object:
				case DataTypeClasses.Advanced:
				case DataTypeClasses.Void:
					return "data-type-system";

				case DataTypeClasses.DataObject:
					return "data-type-data-object";

				case DataTypeClasses.ExternalSourceDataObject:
					return "data-type-data-object-external-source";

				case DataTypeClasses.DataQuery:
					return "data-type-data-query";

				case DataTypeClasses.FileData:
					return "data-type-file-data";

				case DataTypeClasses.FileLink:
					return "data-type-file-link";

				case DataTypeClasses.Enum:
				case DataTypeClasses.EnumNullable:
					return "data-type-enum";

				// All six key classes share the entity key icon: keys for data objects, data
				// queries and external-source data objects, each with and without nullability.
				case DataTypeClasses.DataObjectKey:
				case DataTypeClasses.DataQueryKey:
				case DataTypeClasses.ExternalSourceDataObjectKey:
				case DataTypeClasses.DataObjectKeyNullable:
				case DataTypeClasses.DataQueryKeyNullable:
				case DataTypeClasses.ExternalSourceDataObjectKeyNullable:
					return "data-type-entity-key";

				case DataTypeClasses.Report:
					return "data-type-report";

				case DataTypeClasses.Custom:
				case DataTypeClasses.CustomNullable:
					return "data-type-custom";

				default:
					return null;
			}

		}
	}
}
