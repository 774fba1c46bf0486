/*
 * Carries a raster image as binary export data for an embedded resource, with an ImageFormat that
 * defaults to the enum's default value when the factory gets none. The bytes come from the factory
 * or from setting ResourcesFileName, which reads the file and replaces the export name with that
 * file's name without its extension.
 */
using System;
using System.IO;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Images
{
	[EmbeddedResourceImageExportImportFormat]
	[EmbeddedResourceImagePath]
	public sealed class ImagePngResourceFile : BinaryExportData
	{
		private string _exportName;

		public static ImagePngResourceFile CreateImageResource(byte[] data, string name, ImageFormat format = default)
		{
			return new ImagePngResourceFile(name) { ImageFormat = format, Image = data };
		}

		public ImagePngResourceFile(string exportName)
		{
			_exportName = exportName;
		}

		public ImageFormat ImageFormat { get; set; }

		/// <summary>
		/// The argument is ignored. The name comes from the constructor or from the last loaded
		/// file.
		/// </summary>
		public override string GetExportName(string dependUponExportName)
		{
			return _exportName;
		}

		public byte[] Image { get; set; }

		public string ResourcesFileName
		{
			set
			{
				LoadFile(value);
			}
		}

		private void LoadFile(string fileName)
		{
			// A blank name throws. A missing file is skipped silently, so the name and the image
			// stay as they were.
			if (string.IsNullOrWhiteSpace(fileName)) throw new ArgumentNullException(nameof(fileName));
			if (!File.Exists(fileName)) return;

			_exportName = Path.GetFileNameWithoutExtension(fileName);
			Image = File.Exists(fileName) ? File.ReadAllBytes(fileName) : Array.Empty<byte>();
		}

		/// <summary>
		/// Returns the current Image, even if it was never set.
		/// </summary>
		protected override byte[] GetBytes()
		{
			return Image;
		}
	}
}
