/*
 * Contract for an import session that holds a solution, a source database schema, a mapped target
 * schema and settings. It compares objects and relations into import pairs, syncs them with an
 * optional trace, and handles domain names and display-name translation.
 */
using System.Collections.Generic;
using System.Globalization;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Common.Logging;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare.Contracts;

public interface IImportManager
{
  ISolution Solution { get; }
  IDatabaseSchema Source { get; }
  MappedDatabaseSchema Target { get; }
  ImportManagerSettings Settings { get; set; }

  IReadOnlyCollection<IImportPair> ComparedObjects { get; }
  IReadOnlyCollection<IImportPair> ComparedRelations { get; }

  void InitializeSystemObjects();
  void Load();
  void CompareObjects();
  void CompareRelations();
  void Sync(ITrace trace = null);
  void GenerateDomainNames();
  void TranslateObjectDisplayNames(CultureInfo from, CultureInfo to);
  void SaveTranslationCache();
}
