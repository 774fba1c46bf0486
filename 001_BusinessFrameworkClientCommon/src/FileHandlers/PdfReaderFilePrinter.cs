using System;
using System.Diagnostics;
using System.IO;
using BusinessFramework.Contracts.FileHandlers;

namespace BusinessFramework.Client.Common.FileHandlers
{
	/// <summary>
	/// Prints PDF files by running a PDF reader with its silent-print switch: "/t file printer".
	/// </summary>
	public abstract class PdfReaderFilePrinter : IFilePrinter
	{
		public abstract string FilePrinterName { get; }

		public string[] SupportedExtensions { get; } = { ".pdf" };

		/// <summary>
		/// Full path of the reader's executable; null when the reader is not installed.
		/// </summary>
		protected abstract string ReaderPath { get; }

		/// <summary>
		/// The reader prints whole documents, so the page range and collation are not passed on;
		/// each copy is one run of the reader.
		/// </summary>
		public void Print(string file, string printerName, short numberOfCopies, bool collate, int fromPage, int toPage, string destinationPath = null)
		{
			var readerPath = ReaderPath;
			if (readerPath == null || !File.Exists(readerPath))
			{
				throw new InvalidOperationException(FilePrinterName + " is not installed.");
			}

			for (var copy = 0; copy < Math.Max((short)1, numberOfCopies); copy++)
			{
				var startInfo = new ProcessStartInfo(readerPath) { UseShellExecute = false, CreateNoWindow = true };
				startInfo.ArgumentList.Add("/t");
				startInfo.ArgumentList.Add(file);
				if (!string.IsNullOrEmpty(printerName))
				{
					startInfo.ArgumentList.Add(printerName);
				}

				using var process = Process.Start(startInfo);
				process?.WaitForExit();
			}
		}
	}
}
