/*
 * Contract for building a MappedDatabaseSchema from a data object container, with system objects
 * optionally included.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Compare.Contracts;

namespace SolveLix.CodeCruiser.Compare.Contracts;

public interface IMappedExtractor
{
  MappedDatabaseSchema ExtractMappedDatabase(IDataObjectContainer container, bool includeSystem);
}
