using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BusinessFramework.Contracts.Utils.IO
{
	public static class PathHelper
	{
		/// <summary>
		/// Creates the directory when missing and returns its path.
		/// </summary>
		public static string CreateDirectory(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Replaces every character that a file or folder name may not hold with '_'.
		/// </summary>
		public static string NormalizePathName(string name)
		{
			var invalid = Path.GetInvalidFileNameChars();
			return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
		}

		public static bool ValidateFileName(string name)
		{
			return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// Opens the file with the program the shell associates with it.
		/// </summary>
		public static void OpenFile(string file, bool waitClose = false)
		{
			using (var process = Process.Start(new ProcessStartInfo(file) { UseShellExecute = true }))
			{
				if (waitClose)
				{
					process?.WaitForExit();
				}
			}
		}
	}
}
