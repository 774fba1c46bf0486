using System;
using System.IO;
using BusinessFramework.Client.Contracts.Services;

namespace BusinessFramework.Client.Common.Services.Shell
{
	/// <summary>
	/// Names new files in the user's temporary folder; an extension may be given with or without its dot.
	/// </summary>
	public sealed class TempService : ITempService
	{
		public string GetTempFileName()
		{
			return Path.GetTempFileName();
		}

		public string GetTempFileName(string extension)
		{
			return GetTempFileName(null, extension);
		}

		public string GetTempFileName(string prefix, string extension)
		{
			if (!string.IsNullOrEmpty(extension) && !extension.StartsWith(".", StringComparison.Ordinal))
			{
				extension = "." + extension;
			}

			var name = Guid.NewGuid().ToString("N") + extension;
			return Path.Combine(Path.GetTempPath(), string.IsNullOrEmpty(prefix) ? name : prefix + "_" + name);
		}
	}
}
