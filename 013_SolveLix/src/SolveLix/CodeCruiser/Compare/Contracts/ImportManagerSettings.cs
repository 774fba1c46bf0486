/*
 * Options for an import manager; a new instance enables singular entity names, display-name
 * translation and auto-checking of data objects and relations, and leaves system objects off.
 */
namespace SolveLix.CodeCruiser.Compare.Contracts;

public sealed class ImportManagerSettings
{
  public ImportManagerSettings()
  {
    EntityNamesToSingular = true;
    TranslateDisplayNames = true;
    AutoCheckDataObjects = true;
    AutoCheckRelations = true;
    ApplySystemObjects = false;
  }

  public bool EntityNamesToSingular { get; set; }
  public bool TranslateDisplayNames { get; set; }
  public bool AutoCheckDataObjects { get; set; }
  public bool AutoCheckRelations { get; set; }
  public bool ApplySystemObjects { get; set; }
}
