/*
 * Carries SVG content as binary export data for an embedded resource. The bytes are given to
 * Create or read from disk by setting ResourcesFileName, and a load also renames the export to the
 * file's name without its extension. GetBytes returns the current Image.
 */
using System;
using System.IO;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Images
{
	[EmbeddedResourceSvgExportImportFormat]
	[EmbeddedResourceImagePath]
	public sealed class ImageSvgResourceFile : BinaryExportData
	{
		private string _exportName;

		public static ImageSvgResourceFile Create(byte[] data, string name)
		{
			return new ImageSvgResourceFile(name) { Image = data };
		}

		public ImageSvgResourceFile(string exportName)
		{
			_exportName = exportName;
		}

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
			// A blank name throws. A missing file changes nothing.
			if (string.IsNullOrWhiteSpace(fileName)) throw new ArgumentNullException(nameof(fileName));
			if (!File.Exists(fileName)) return;

			_exportName = Path.GetFileNameWithoutExtension(fileName);
			Image = File.Exists(fileName) ? File.ReadAllBytes(fileName) : Array.Empty<byte>();
		}

		protected override byte[] GetBytes()
		{
			return Image;
		}
	}
}
