/*
 * Builds the path of a module's secrets.json under the user profile's roaming user-secrets folder,
 * keyed by the module's UserSecretsId, and creates that file with an empty JSON object when it is
 * missing.
 */
using System;
using System.IO;
using System.Text;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.AppOptions
{
	// ReSharper disable once InconsistentNaming
	public static class AppOptionsExtensions
	{
		public static string GetUserSecretsAppsettingsPath(this Module module)
		{
			return Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
				"AppData\\Roaming\\Microsoft\\UserSecrets\\" + module.UserSecretsId + "\\secrets.json");
		}

		public static void CreateIfNotExistsUserSecretsAppsettings(this Module module)
		{
			var userSecretsAppOptionsFilePath = GetUserSecretsAppsettingsPath(module);

			// An existing file is left untouched, so repeated calls never overwrite stored
			// secrets.
			if (File.Exists(userSecretsAppOptionsFilePath))
				return;

			PathHelper.CreateDirectory(Path.GetDirectoryName(userSecretsAppOptionsFilePath));

			File.WriteAllText(userSecretsAppOptionsFilePath, "{\r\n}", Encoding.UTF8);
		}


	}
}
