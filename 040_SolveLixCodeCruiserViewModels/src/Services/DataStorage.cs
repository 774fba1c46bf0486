/*
 * Stores, queries and deletes objects in a single NDatabase file at a given path, opening the
 * database for each call and disposing it afterwards. Exceptions from these operations are
 * swallowed and the database file is deleted, with a warning if deletion fails. After such a
 * failure Query returns an empty list, while Store and Delete return normally. The file's size in
 * bytes and megabytes feeds the debugger description.
 */
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Storage;
using NDatabase;
using NDatabase.Api;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace SolveLix.CodeCruiser.ViewModels.Services
{
	[DebuggerDisplay("{Description}")]
	public sealed class DataStorage : IDataStorage
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		FileInfo _dsInfo;

		public DataStorage(IMessageService messageService, string storageFullPath)
		{
			MessageService = messageService;
			FullPathToDataStorage = storageFullPath;
		}
		IMessageService MessageService { get; set; }
		public double DataStorageLength
		{
			get
			{
				// Zero when the file does not exist.
				return DataStorageFileInfo == null ? 0 : DataStorageFileInfo.Length;
			}
		}
		public double DataStorageLengthMb
		{
			get
			{
				// Example: 3,145,728 bytes / 1024 / 1024 = 3.0 Mb.
				if (DataStorageFileInfo != null) return DataStorageLength / 1024.0 / 1024.0;
				else return 0;
			}
		}
		public string Description
		{
			get
			{
				// Placeholders are out of order: {0} is existence, {1} the path, {2} bytes and {3}
				// megabytes.
				return string.Format("Data ({2} - {3}Mb) {0} and located at {1}", IsDataStorageExist ? "exist" : "not exist", FullPathToDataStorage, DataStorageLength, DataStorageLengthMb);
			}
		}
		public string FullPathToDataStorage { get; private set; }
		public bool IsDataStorageExist
		{
			get
			{
				return File.Exists(FullPathToDataStorage);
			}
		}
		public void Store<T>(T item) where T : class
		{
			if (item == null) throw new ArgumentNullException(nameof(item));

			MessageService.Info("Storing '{0}' at {1}", item.GetType().Name, FullPathToDataStorage);
			try
			{
				using (var odb = OdbFactory.Open(FullPathToDataStorage))
				{
					odb.Store(item);
				}
			}
			catch (Exception)
			{
				// Unlike Query and Delete, Store logs nothing about the exception itself before
				// removing the file.
				if (File.Exists(FullPathToDataStorage))
				{
					try { File.Delete(FullPathToDataStorage); }
					catch { MessageService.Warn("Could not delete old database file"); }
				}
			}
		}
		public IEnumerable<T> Query<T>()
		{
			MessageService.Info("Querying '{0}' at {1}", typeof(T).Name, FullPathToDataStorage);
			try
			{
				using (IOdb odb = OdbFactory.Open(FullPathToDataStorage))
				{
					return odb.QueryAndExecute<T>();
				}
			}
			catch (Exception ex)
			{
				MessageService.Error(string.Format("DataStorage, Query exception : {0}", ex.Message));

				if (File.Exists(FullPathToDataStorage))
				{
					try { File.Delete(FullPathToDataStorage); }
					catch { MessageService.Warn("Could not delete old database file"); }
				}
				return new List<T>();
			}
		}
		public void Delete<T>() where T : class
		{
			try
			{
				using (var odb = OdbFactory.Open(FullPathToDataStorage))
				{
					var list = odb.QueryAndExecute<T>();

					// Every stored item of type T is deleted within the same open session.
					foreach (var item in list)
					{
						odb.Delete(item);
					}
				};
			}
			catch (Exception ex)
			{
				MessageService.Error(string.Format("DataStorage, Delete exception : {0}", ex.Message));

				if (File.Exists(FullPathToDataStorage))
				{
					try { File.Delete(FullPathToDataStorage); }
					catch { MessageService.Warn("Could not delete old database file"); }
				}
			}
		}

		private FileInfo DataStorageFileInfo
		{
			get
			{
				// The FileInfo is created once and cached while the file exists. It is null when
				// the file is absent, which the length properties turn into zero.
				if (IsDataStorageExist)
					return _dsInfo ?? (_dsInfo = new FileInfo(FullPathToDataStorage));
				else return null;
			}
		}
	}
}
