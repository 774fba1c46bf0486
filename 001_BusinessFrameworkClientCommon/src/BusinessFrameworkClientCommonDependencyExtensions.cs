/*
 * Registers the client-side common services with the Microsoft dependency injection container,
 * pairing each contract with its implementation and a lifetime: singletons are shared by the whole
 * application, and scoped services get one instance per scope. Registration order matters in two
 * places. For IFilePrinter the later entry wins on single resolution, and for IMailNotifierService
 * the first Add or TryAdd wins. Several factories are scoped and keep the provider they were built
 * with, so the objects they resolve come from the same scope as the factory.
 */
using BusinessFramework.Client.Common.FileHandlers;
using BusinessFramework.Client.Common.Files;
using BusinessFramework.Client.Common.GuiSettings;
using BusinessFramework.Client.Common.Screens;
using BusinessFramework.Client.Common.Services;
using BusinessFramework.Client.Common.Services.MailNotifier;
using BusinessFramework.Client.Common.Services.Security;
using BusinessFramework.Client.Common.Services.Shell;
using BusinessFramework.Client.Common.Wizards;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.Files;
using BusinessFramework.Client.Contracts.GuiSettings;
using BusinessFramework.Client.Contracts.Screens.Render;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Services.MailNotifier;
using BusinessFramework.Client.Contracts.Services.Security;
using BusinessFramework.Client.Contracts.Wizards;
using BusinessFramework.Contracts.Formatting;
using BusinessFramework.Contracts.FileHandlers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace BusinessFramework.Client.Common
{
	public static class BusinessFrameworkClientCommonDependencyExtensions
	{
		/// <summary>
		/// Call this once per service collection: the plain Add calls are not guarded, so a second
		/// call would append another copy of each descriptor, and resolving IEnumerable of a
		/// contract would then yield duplicates.
		/// </summary>
		public static void AddBusinessFrameworkClientCommonDependencies(this IServiceCollection services)
		{
			// IFilePrinter is added twice, here with the Acrobat printer and below with the Foxit
			// printer; a single IFilePrinter resolves to the last one added, Foxit, while
			// IEnumerable<IFilePrinter> yields both, Acrobat first.
			services.Add(new ServiceDescriptor(typeof(IFilePrinter), typeof(AcrobatPdfFilePrinter), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(ICrashReportService), typeof(CrashReportService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(ICultureService), typeof(CultureService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IDeploymentManifestService), typeof(DeploymentManifestService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IEntityManagementService), typeof(EntityManagementService), ServiceLifetime.Scoped));

			// Scoped, so the provider injected into this factory is the provider of the scope that
			// created it.
			services.Add(new ServiceDescriptor(typeof(IEnvironmentServiceFactory), typeof(EnvironmentServiceFactory), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IExceptionHandler), typeof(ExceptionHandler), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IFileLinkService), typeof(FileLinkService), ServiceLifetime.Scoped));

			// This printer is a container singleton, unlike the printers that the Foxit factory
			// below builds, which are new on each Create call.
			services.Add(new ServiceDescriptor(typeof(IFilePrinter), typeof(FoxitReaderPdfFilePrinter), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IFoxitReaderPdfFilePrinterFactory), typeof(FoxitReaderPdfFilePrinterFactory), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(ILoginServiceFactory), typeof(LoginServiceFactory), ServiceLifetime.Scoped));

			// IMailNotifierService resolves to this switcher: the MAPI and SMTP notifiers below only
			// try to add it, so they do not replace it.
			services.Add(new ServiceDescriptor(typeof(IMailNotifierService), typeof(MailNotifierSwitcherService), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IMainMenuSettingsManager), typeof(MainMenuSettingsManager), ServiceLifetime.Scoped));

			// The concrete notifier is registered once per scope, and IMAPIMailNotifierService
			// forwards to it through a factory, so within one scope it is the same instance.
			services.Add(new ServiceDescriptor(typeof(MAPIMailNotifierService), typeof(MAPIMailNotifierService), ServiceLifetime.Scoped));

			// TryAdd adds only when no IMailNotifierService exists yet; if the switcher above were
			// removed, this MAPI forwarder would become the default and the SMTP TryAdd below
			// would be skipped.
			services.TryAdd(new ServiceDescriptor(typeof(IMailNotifierService), p => p.GetRequiredService<MAPIMailNotifierService>(), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IMAPIMailNotifierService), p => p.GetRequiredService<MAPIMailNotifierService>(), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IMessageBoxService), typeof(MessageBoxService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IModalFormService), typeof(ModalFormService), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IPasswordService), typeof(PasswordService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IScreenCommandFactory), typeof(ScreenCommandFactory), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IScreenRender), typeof(ScreenRender), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IScreenSettingsManagerFactory), typeof(ScreenSettingsManagerFactory), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(ISendErrorReportService), typeof(SendErrorReportService), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IShellService), typeof(ShellService), ServiceLifetime.Singleton));

			// As with MAPI, ISMTPMailNotifierService below forwards to this single scoped instance.
			services.Add(new ServiceDescriptor(typeof(SMTPMailNotifierService), typeof(SMTPMailNotifierService), ServiceLifetime.Scoped));

			// Like the MAPI TryAdd, this does nothing while an IMailNotifierService is already
			// present, and it comes after MAPI, so it could take effect only if both earlier
			// registrations were gone.
			services.TryAdd(new ServiceDescriptor(typeof(IMailNotifierService), p => p.GetRequiredService<SMTPMailNotifierService>(), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(ISMTPMailNotifierService), p => p.GetRequiredService<SMTPMailNotifierService>(), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(ITempService), typeof(TempService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IValueFormattingService), typeof(ValueFormattingService), ServiceLifetime.Singleton));

			services.Add(new ServiceDescriptor(typeof(IWizardDialogService), typeof(WizardDialogService), ServiceLifetime.Scoped));

			services.Add(new ServiceDescriptor(typeof(IWizardInitializationService), typeof(WizardInitializationService), ServiceLifetime.Scoped));
		}
	}
}
