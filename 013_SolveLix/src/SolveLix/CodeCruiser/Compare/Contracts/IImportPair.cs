/*
 * One compared database object held as an import pair, with flags for syncing its properties and
 * children, and its solution-side target.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Compare.Contracts;

namespace SolveLix.CodeCruiser.Compare.Contracts;

public interface IImportPair : IComparedObject<IDatabaseObject, IImportPair>, ISystemObject
{
  bool SyncProperties { get; set; }
  bool SyncChildren { get; }

  SolutionTarget SolutionTarget { get; }
}
