using BusinessFramework.Contracts.Accessors;
using BusinessFramework.Contracts.FileHandlers;
using Microsoft.Extensions.DependencyInjection;

namespace BusinessFramework.Contracts
{
	public static class BusinessFrameworkContractsDependencyExtensions
	{
		/// <summary>
		/// The switchers pick among the IFilePrinter/IFilePreviewer registrations of other parts;
		/// a value accessor lives per scope and is read through its wrapper.
		/// </summary>
		public static void AddBusinessFrameworkContractsDependencies(this IServiceCollection services)
		{
			services.Add(new ServiceDescriptor(typeof(IFilePreviewSwitcher), typeof(FilePreviewSwitcher), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IFilePrinterSwitcher), typeof(FilePrinterSwitcher), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(ValueAccessor<>), typeof(ValueAccessor<>), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IValueAccessor<>), typeof(WrapperValueAccessor<>), ServiceLifetime.Scoped));
		}
	}
}
