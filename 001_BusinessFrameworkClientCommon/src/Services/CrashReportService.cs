/*
 * Writes a crash report to a file in the working directory, named by local time to the second, and
 * ignores any failure; reports written in the same second overwrite each other.
 */
using System;
using System.IO;
using BusinessFramework.Client.Contracts.Services;

namespace BusinessFramework.Client.Common.Services;

public sealed class CrashReportService : ICrashReportService
{
	public void SaveCrashReport(string report)
	{
		try
		{
			File.WriteAllText("crash " + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + ".txt", report);
		}
		catch
		{
		}
	}
}
