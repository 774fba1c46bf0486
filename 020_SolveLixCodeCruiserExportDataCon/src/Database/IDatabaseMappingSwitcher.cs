using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database
{
	/// <summary>
	/// Gives the mapping manager of a database platform.
	/// </summary>
	public interface IDatabaseMappingSwitcher : IDatabaseSwitcher<IDatabaseMappingManager>
	{
	}
}
