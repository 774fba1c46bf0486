/*
 * Carries an icon as binary export data for an embedded resource. The bytes come from a factory,
 * where a stream is converted with ToArray and an array is assigned directly, or from setting
 * ResourcesFileName, which reads a file from disk. As an export/import profile it builds its
 * configuration from the optional path and the override flag given at construction. GetBytes hands
 * back whatever Image holds at that moment.
 */
using System;
using System.IO;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Images
{
	[EmbeddedResourceIconExportImportFormat]
	public sealed class IconResourceFile : BinaryExportData, IExportImportProfile
	{
		private string _exportName;
		private readonly string _path;

		public static IconResourceFile CreateIcon(Stream data, string name, string path = null, bool overrideExisted = false)
		{
			return new IconResourceFile(name, overrideExisted, path) { Image = data.ToArray() };
		}

		public static IconResourceFile CreateIcon(byte[] data, string name, string path = null, bool overrideExisted = false)
		{
			return new IconResourceFile(name, overrideExisted, path) { Image = data };
		}

		public IconResourceFile(string exportName, bool overrideExisted, string path = null)
		{
			_exportName = exportName;
			OverrideExisted = overrideExisted;
			_path = path;
		}

		/// <summary>
		/// The argument is ignored. The name is the one given at construction, or the file name
		/// from the last successful load.
		/// </summary>
		public override string GetExportName(string dependUponExportName)
		{
			return _exportName;
		}

		public byte[] Image { get; set; }

		public string ResourcesFileName
		{
			// Write-only: assigning a file name loads that file's bytes and renames the export.
			set
			{
				LoadFile(value);
			}
		}

		/// <summary>
		/// Rebuilt on every access from the stored path and the override flag.
		/// </summary>
		public IExportImportConfiguration ExportImportConfiguration => this.ToExportFile(_path, overrideExisted: OverrideExisted);

		public bool OverrideExisted { get; }

		private void LoadFile(string fileName)
		{
			// A blank name throws. A file that does not exist leaves both the name and the image
			// unchanged.
			if (string.IsNullOrWhiteSpace(fileName)) throw new ArgumentNullException(nameof(fileName));
			if (!File.Exists(fileName)) return;

			// For example, "app.ico" is exported as "app".
			_exportName = Path.GetFileNameWithoutExtension(fileName);
			Image = File.Exists(fileName) ? File.ReadAllBytes(fileName) : Array.Empty<byte>();
		}

		protected override byte[] GetBytes()
		{
			return Image;
		}
	}
}
