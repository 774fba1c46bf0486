/*
 * Factory contract that supplies a FoxitReaderPdfFilePrinter, taking no arguments.
 */
using BusinessFramework.Client.Common.FileHandlers;

namespace BusinessFramework.Client.Common
{
	public interface IFoxitReaderPdfFilePrinterFactory
	{
		FoxitReaderPdfFilePrinter Create();
	}
}
