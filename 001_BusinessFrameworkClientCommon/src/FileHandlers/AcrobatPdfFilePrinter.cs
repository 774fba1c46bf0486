using Microsoft.Win32;

namespace BusinessFramework.Client.Common.FileHandlers
{
	/// <summary>
	/// Prints through Adobe Acrobat (Reader), found through its "App Paths" registration.
	/// </summary>
	public sealed class AcrobatPdfFilePrinter : PdfReaderFilePrinter
	{
		public override string FilePrinterName => "Adobe Acrobat Reader";

		protected override string ReaderPath =>
			GetAppPath("AcroRd32.exe") ?? GetAppPath("Acrobat.exe");

		private static string GetAppPath(string executable)
		{
			return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + executable, null, null) as string;
		}
	}
}
