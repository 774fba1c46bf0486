using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Validation;

namespace SolveLix.CodeCruiser.Export.Data.Validation
{
	/// <summary>
	/// Validator names of the Windows client: the field code name followed by the check, e.g.
	/// "NameRequired".
	/// </summary>
	public sealed class WinClientValidationExportContext : IValidationExportContext
	{
		public WinClientValidationExportContext(IExportContext context)
		{
		}

		public string GetName(EntityField property, ValidatorType type) => property.CodeName + type;
	}

	/// <summary>
	/// Validator names of the browser client, in camel case, e.g. "nameRequired"; each data source
	/// gets one validation service.
	/// </summary>
	public sealed class WebAngularValidationExportContext : IValidationExportContext
	{
		public WebAngularValidationExportContext(IExportContext context)
		{
		}

		public static string CreateValidationServiceName(IDataSource dataSource) => dataSource.Name + "ValidationService";

		public string GetName(EntityField property, ValidatorType type) => WebClientNameHandler.Instance.HandleName(property.CodeName + type);
	}
}
