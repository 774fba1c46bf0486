/*
 * Creates a new Foxit PDF printer on each call, giving it the IEnvironmentService resolved from
 * the provider the factory was built with; GetRequiredService throws if no IEnvironmentService is
 * registered.
 */
using System;
using BusinessFramework.Client.Common.FileHandlers;
using BusinessFramework.Client.Contracts.Services;
using Microsoft.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Common
{
	internal sealed class FoxitReaderPdfFilePrinterFactory : IFoxitReaderPdfFilePrinterFactory
	{
		private readonly IServiceProvider _provider;

		public FoxitReaderPdfFilePrinterFactory(IServiceProvider provider)
		{
			_provider = provider;
		}

		FoxitReaderPdfFilePrinter IFoxitReaderPdfFilePrinterFactory.Create()
		{
			return new FoxitReaderPdfFilePrinter(_provider.GetRequiredService<IEnvironmentService>());
		}
	}
}
