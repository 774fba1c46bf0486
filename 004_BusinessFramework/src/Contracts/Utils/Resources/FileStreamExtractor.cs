/*
 * Exposes the files with one extension in a single directory as named streams, where a name is the
 * file name without its extension. Every lookup builds the path from the directory and the name.
 * Reads open existing files read-only. When created as editable, the extractor can create or
 * overwrite files and delete them. The directory info is refreshed on each access, so existence
 * checks see the current disk state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BusinessFramework.Contracts.Utils.IO;

namespace BusinessFramework.Contracts.Utils.Resources
{
	public sealed class FileStreamExtractor : INamedStreamExtractor
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly DirectoryInfo m_directory;
		private readonly string m_fileExtensionFilter;
		private readonly string m_fileExtension;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool m_editable;

		public FileStreamExtractor(string directory, string fileExtension, bool editable)
		{
			if (string.IsNullOrEmpty(directory))
			{
				throw new ArgumentNullException("directory");
			}
			if (string.IsNullOrEmpty(fileExtension))
			{
				throw new ArgumentNullException("fileExtension");
			}
			// Both ".txt" and "txt" become "txt", giving the filter "*.txt".
			m_fileExtension = fileExtension.TrimStart('.');
			m_fileExtensionFilter = "*." + m_fileExtension;
			m_editable = editable;
			m_directory = new DirectoryInfo(directory);
		}

		public bool Editable
		{
			get { return m_editable; }
		}

		public DirectoryInfo Directory
		{
			get
			{
				// Refreshing clears cached state, so Exists reflects files or folders created
				// after construction.
				m_directory.Refresh();
				return m_directory;
			}
		}

		public IEnumerable<string> Names
		{
			get
			{
				if (!Directory.Exists)
				{
					// A missing directory yields no names instead of throwing.
					yield break;
				}
				// Only the top level is searched, and subfolders are ignored.
				FileInfo[] files = Directory.GetFiles(m_fileExtensionFilter, SearchOption.TopDirectoryOnly);
				foreach (FileInfo file in files)
				{
					yield return Path.GetFileNameWithoutExtension(file.Name);
				}
			}
		}

		public Stream GenerateStream(string name)
		{
			if(!Editable)
			{
				throw new ApplicationException("Try generate stream from read-only extractor");
			}
			if (!Directory.Exists)
			{
				// The directory is created on demand before the first file is written.
				Directory.Create();
			}
			FileInfo fileInfo = GetFileInfo(name);
			// FileMode.Create truncates an existing file. The caller owns the returned stream and
			// must dispose it.
			return fileInfo.Open(FileMode.Create, FileAccess.ReadWrite);
		}

		public void Remove(string name)
		{
			if (!Editable)
			{
				throw new ApplicationException("Try remove stream from read-only extractor");
			}
			FileInfo fileInfo = GetFileInfo(name);
			// Removing a name that does not exist is silently ignored.
			if(fileInfo.Exists)
			{
				fileInfo.Delete();
			}
		}

		public bool CheckNewName(string name)
		{
			// True only if the name passes PathHelper validation and no file with that name exists
			// yet.
			return PathHelper.ValidateFileName(name) && !GetFileInfo(name).Exists;
		}

		public Stream GetStream(string name)
		{
			FileInfo fileInfo = GetFileInfo(name);
			// Returns null for a missing file instead of throwing.
			return fileInfo.Exists
			       	? fileInfo.OpenRead()
			       	: null;
		}

		private FileInfo GetFileInfo(string name)
		{
			return new FileInfo(Path.Combine(Directory.FullName, name + "." + m_fileExtension));
		}
	}
}
