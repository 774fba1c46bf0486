/*
 * Sends printing to the printer registered for the file's lowercased extension, and the first
 * printer that lists an extension keeps it. There is no fallback: an extension with no registered
 * printer makes the dictionary indexer throw KeyNotFoundException.
 */
using System.Collections.Generic;
using System.IO;

using BusinessFramework.Contracts.Files;

namespace BusinessFramework.Contracts.FileHandlers;

public sealed class FilePrinterSwitcher : IFilePrinterSwitcher
{
	private readonly Dictionary<string, IFilePrinter> _printers;

	public FilePrinterSwitcher(IEnumerable<IFilePrinter> printers)
	{
		_printers = new Dictionary<string, IFilePrinter>();

		foreach (var printer in printers)
		{
			foreach (var supportedExtension in printer.SupportedExtensions)
			{
				if (!_printers.ContainsKey(supportedExtension))
				{
					_printers.Add(supportedExtension, printer);
				}
			}
		}
	}

	public void Print(string file, string printerName, short numberOfCopies, bool collate, int fromPage, int toPage, string destinationPath = null)
	{
		var ext = Path.GetExtension(file);
		_printers[ext.ToLower()].Print(file, printerName, numberOfCopies, collate, fromPage, toPage, destinationPath);
	}
}
