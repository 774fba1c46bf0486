/*
 * Base for export managers that write nothing: ExportFile reports success without touching disk,
 * while Platform and Trace stay available to derived classes.
 */
using SolveLix.Common.Logging;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
	public abstract class VirtualExportManager : IExportManager
	{
		protected VirtualExportManager(IPlatform platform)
		{
			Platform = platform;
		}

		#region Implementation of IExportManager

		public IPlatform Platform { get; private set; }

		public ITrace Trace { get; set; }

		/// <summary>
		/// Always true, so callers count every file as written.
		/// </summary>
		public bool ExportFile(ITransformationContext context)
		{
			return true;
		}

		#endregion
	}
}
