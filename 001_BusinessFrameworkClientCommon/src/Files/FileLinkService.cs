using System;
using System.Diagnostics;
using System.IO;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Files;
using BusinessFramework.Client.Contracts.Services;

namespace BusinessFramework.Client.Common.Files
{
	/// <summary>
	/// Fetches the files the server links to (FileLink.UploadLink, absolute or relative to the server
	/// root) with the session's authenticated client.
	/// </summary>
	public sealed class FileLinkService : IFileLinkService
	{
		public FileLinkService(ISession session, ITempService tempService, IFileDialogService fileDialogService)
		{
			Session = session;
			TempService = tempService;
			FileDialogService = fileDialogService;
		}

		private ISession Session { get; }
		private ITempService TempService { get; }
		private IFileDialogService FileDialogService { get; }

		/// <summary>
		/// Saves the file into a temporary file and sets link.File to it; false when the link has no
		/// address or the server does not answer with success.
		/// </summary>
		public bool Download(FileLink link)
		{
			if (string.IsNullOrEmpty(link?.UploadLink))
			{
				return false;
			}

			var uri = Uri.IsWellFormedUriString(link.UploadLink, UriKind.Absolute)
				? link.UploadLink
				: Session.RootUri + "/" + link.UploadLink.TrimStart('/');
			using var response = Session.AuthenticatedClient.GetAsync(uri).Result;
			if (!response.IsSuccessStatusCode)
			{
				return false;
			}

			var path = TempService.GetTempFileName(Path.GetFileNameWithoutExtension(link.FileName), Path.GetExtension(link.FileName));
			using (var file = File.Create(path))
			{
				response.Content.ReadAsStream().CopyTo(file);
			}

			link.File = new FileInfo(path);
			return true;
		}

		/// <summary>
		/// Downloads the file and opens it with the program Windows associates with it.
		/// </summary>
		public void Preview(FileLink link)
		{
			if (Download(link))
			{
				Process.Start(new ProcessStartInfo(link.File.FullName) { UseShellExecute = true })?.Dispose();
			}
		}

		/// <summary>
		/// Asks for a target file and saves the download there; null when cancelled or not downloaded.
		/// </summary>
		public string SaveAs(FileLink link)
		{
			var target = FileDialogService.SaveAsFileDialog(defaultFileName: link.FileName);
			if (string.IsNullOrEmpty(target) || !Download(link))
			{
				return null;
			}

			File.Copy(link.File.FullName, target, true);
			return target;
		}
	}
}
