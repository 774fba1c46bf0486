using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>
	/// Encapsulates SQL script generation.
	/// </summary>
	[SqlScriptExportImportFormatAttribute]
	public sealed class SqlScriptExport : NamedTextTransformExportData
	{
		#region Constructors
		
        /// <summary>
		/// Creates a new <see cref="SqlScriptExport"/> instance.
		/// </summary>
		public SqlScriptExport(string name, string creationScript) : base(name)
		{
			// Stored as given, including null; the private setter means it is fixed after
			// construction.
			CreationScript = creationScript;
		}
        #endregion

		#region Properties

		/// <summary>
		/// Gets the script to write.
		/// </summary>
		public string CreationScript { get; private set; }
        #endregion
    }
}
