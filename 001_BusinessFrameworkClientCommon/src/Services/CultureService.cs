/*
 * Keeps the application's current culture, which starts as the constructing thread's culture and
 * changes only when InitializeCulture succeeds.
 */
using System;
using System.Globalization;
using System.Threading;
using BusinessFramework.Client.Contracts.Services;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Common.Services;

public sealed class CultureService : ICultureService
{
	public CultureService(ILogger<CultureService> logger)
	{
		Logger = logger;
		CurrentCulture = Thread.CurrentThread.CurrentCulture;
	}

	private ILogger Logger { get; }

	public CultureInfo CurrentCulture { get; private set; }

	public void InitializeCulture(string culture)
	{
		// Blank input only logs a warning and leaves every culture setting as it was.
		if (string.IsNullOrWhiteSpace(culture))
		{
			Logger.LogWarning("Trying to initialize empty culture");
			return;
		}

		try
		{
			// An unknown name throws here, before anything is changed, so the catch below leaves
			// the old culture in place.
			var ci = CultureInfo.GetCultureInfo(culture);

			Thread.CurrentThread.CurrentUICulture = ci;
			Thread.CurrentThread.CurrentCulture = ci;
			CultureInfo.DefaultThreadCurrentCulture = ci;
			CultureInfo.DefaultThreadCurrentUICulture = ci;
			Logger.LogInformation("Current culture set to '{Culture}'", culture);
			CurrentCulture = ci;
		}
		catch (Exception exc)
		{
			Logger.LogError(exc, "Unable to initialize culture '{Culture}'", culture);
		}
	}
}
