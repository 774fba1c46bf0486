using System.IO;
using BusinessFramework.Client.Contracts.Services;

namespace BusinessFramework.Client.Common.FileHandlers
{
	/// <summary>
	/// Prints through the Foxit Reader shipped in the application's "FoxitReader" folder.
	/// </summary>
	public sealed class FoxitReaderPdfFilePrinter : PdfReaderFilePrinter
	{
		private readonly IEnvironmentService _environmentService;

		public FoxitReaderPdfFilePrinter(IEnvironmentService environmentService)
		{
			_environmentService = environmentService;
		}

		public override string FilePrinterName => "Foxit Reader";

		protected override string ReaderPath => Path.Combine(_environmentService.ApplicationPath, "FoxitReader", "FoxitReader.exe");
	}
}
