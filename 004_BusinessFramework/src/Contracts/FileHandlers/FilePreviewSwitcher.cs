/*
 * Sends a file preview to the previewer registered for the file's extension, and falls back to
 * PathHelper.OpenFile when none matches. The lookup table is built once, in the constructor. When
 * several previewers claim the same extension, the first one enumerated keeps it.
 */
using System.Collections.Generic;
using System.IO;

using BusinessFramework.Contracts.Files;
using BusinessFramework.Contracts.Utils.IO;

namespace BusinessFramework.Contracts.FileHandlers;

public sealed class FilePreviewSwitcher : IFilePreviewSwitcher
{
	private readonly Dictionary<string, IFilePreviewer> _previewers;

	public FilePreviewSwitcher(IEnumerable<IFilePreviewer> previewers)
	{
		_previewers = new Dictionary<string, IFilePreviewer>();

		foreach (var previewer in previewers)
		{
			foreach (var supportedExtension in previewer.SupportedExtensions)
			{
				if (!_previewers.ContainsKey(supportedExtension))
				{
					_previewers.Add(supportedExtension, previewer);
				}
			}
		}
	}

	public void Show(string file, bool waitClose = false)
	{
		var ext = Path.GetExtension(file);

		// The extension is lowercased, and the dictionary compares keys by case. Registered
		// extensions therefore need to be lowercase with the leading dot that Path.GetExtension
		// returns, for example ".pdf".
		if (ext != null && (_previewers.TryGetValue(ext.ToLower(), out var previewer)))
		{
			previewer.Show(file, waitClose);
			return;
		}
		PathHelper.OpenFile(file, waitClose);
	}
}
