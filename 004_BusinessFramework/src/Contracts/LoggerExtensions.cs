/*
 * Wrappers that map Trace, Info, Warning, Error and Critical onto ILogger.Write with the matching
 * TraceEventType. A helper copies the tail of the log into a gzip file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;

namespace BusinessFramework.Contracts
{
	public static class LoggerExtensions
	{
		public static void Trace(this ILogger logger, string message, params object[] args)
		{
			logger.Write(TraceEventType.Verbose, null, message, args);
		}

		public static void Info(this ILogger logger, string message, params object[] args)
		{
			logger.Write(TraceEventType.Information, null, message, args);
		}

		public static void Warning(this ILogger logger, string message, params object[] args)
		{
			// Passing null as the exception selects the overload that takes an Exception, so the
			// entry carries no exception text.
			logger.Warning(null, message, args);
		}

		public static void Warning(this ILogger logger, Exception exc, string message, params object[] args)
		{
			logger.Write(TraceEventType.Warning, exc, message, args);
		}

		public static void Error(this ILogger logger, string message, params object[] args)
		{
			logger.Error(null, message, args);
		}

		public static void Error(this ILogger logger, Exception exc, string message, params object[] args)
		{
			logger.Write(TraceEventType.Error, exc, message, args);
		}

		public static void Critical(this ILogger logger, string message, params object[] args)
		{
			logger.Critical(null, message, args);
		}

		public static void Critical(this ILogger logger, Exception exc, string message, params object[] args)
		{
			logger.Write(TraceEventType.Critical, exc, message, args);
		}

		/// <summary>
		/// Берет из потока логгера последние sizeKb килобайт и перовдит их в gz файл, может вернуть false, если логи нельзя сжать
		/// </summary>
		/// <param name="logger">Логер</param>
		/// <param name="filePath">Путь к результирующему файлу</param>
		/// <param name="sizeKb">Размер логов для конвертации</param>
		/// <returns></returns>
		public static bool ZipRecentLog(this ILogger logger, string filePath, int sizeKb)
		{
			// Returns false only when the logger has no stream, while errors from reading or
			// creating the file still throw.
			var logStream = logger.OpenLogStream();
			if (logStream == null) return false;

			using (logStream)
			{
				// The stream must support Length and Position. With a 5000-byte log and sizeKb 2,
				// reading starts at 5000 - 2048 = 2952, and a shorter log is copied whole.
				if (logStream.Length > sizeKb * 1024)
				{
					// The cut is made by bytes, so the first line or a multi-byte character may
					// come out partial.
					logStream.Position = logStream.Length - sizeKb * 1024;
				}

				// Disposing in reverse order flushes the StreamWriter into the GZipStream before
				// it writes its footer and closes the file.
				using (var sr = new StreamReader(logStream))
				using (var fs = new GZipStream(File.Create(filePath), CompressionMode.Compress))
				using (var sw = new StreamWriter(fs))
				{
					sw.Write(sr.ReadToEnd());
				}
			}

			return true;
		}
	}
}
