using System;
using System.IO;
using BusinessFramework.Client.Contracts.Services;

namespace BusinessFramework.Client.Common.Services.Shell
{
	/// <summary>
	/// Windows shell tasks for the running application.
	/// </summary>
	public sealed class ShellService : IShellService
	{
		/// <summary>
		/// Creates "{description}.lnk" in targetFolder, pointing at the running executable.
		/// </summary>
		public void CreateShortcut(string description, string targetFolder)
		{
			dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
			dynamic shortcut = shell.CreateShortcut(Path.Combine(targetFolder, description + ".lnk"));
			shortcut.TargetPath = Environment.ProcessPath;
			shortcut.WorkingDirectory = AppContext.BaseDirectory;
			shortcut.Description = description;
			shortcut.Save();
		}
	}
}
