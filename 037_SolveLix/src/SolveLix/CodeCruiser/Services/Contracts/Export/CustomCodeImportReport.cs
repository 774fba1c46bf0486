using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
	/// <summary>
	/// Summarizes one custom-code import run in structured form (counts
	/// and detail items, not one concatenated string).
	/// </summary>
	public sealed class CustomCodeImportReport
	{
		/// <summary>
		/// A shared instance whose properties are settable, so changing it affects every holder of
		/// Empty.
		/// </summary>
		public static readonly CustomCodeImportReport Empty = new CustomCodeImportReport();

		/// <summary>
		/// The custom-code root that was scanned.
		/// </summary>
		public string RootPath { get; set; }

		public int FoundFiles { get; set; }

		public int AppliedPatches { get; set; }

		public int CopiedFiles { get; set; }

		public int SkippedFiles { get; set; }

		public int Warnings { get; set; }

		public int Errors { get; set; }

		/// <summary>
		/// Every non-Info log line — warning, error, skipped-file reason — for exact troubleshooting,
		/// not just the aggregate counts above.
		/// </summary>
		public IReadOnlyList<string> NonInfoMessages { get; set; } = Array.Empty<string>();
	}
}
