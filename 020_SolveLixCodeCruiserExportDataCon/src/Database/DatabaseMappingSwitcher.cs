/*
 * Picks the database mapping manager that fits the active database platform, using the base
 * switcher's selection among the registered managers.
 */
using SolveLix.Database.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database
{
	public sealed class DatabaseMappingSwitcher : DatabaseSwitcher<IDatabaseMappingManager>, IDatabaseMappingSwitcher
	{
		public DatabaseMappingSwitcher(IDatabasePlatformSwitcher switcher, IEnumerable<IDatabaseMappingManager> values) : base(switcher, values)
		{
		}
	}
}
