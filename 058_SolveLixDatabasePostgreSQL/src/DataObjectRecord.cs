/*
 * Holds one table or view row; the loader trims and lower-cases Type before mapping it to an
 * object type.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectRecord {

    public int ObjectId {
      get;
      set;
    }

    public string? SchemaName {
      get;
      set;
    }

    public string Name {
      get;
      set;
    }

    public string Type {
      get;
      set;
    }

  }

}
