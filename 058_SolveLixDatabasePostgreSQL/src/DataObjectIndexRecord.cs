/*
 * Holds one index row; the loader keeps only rows with IsPrimaryKey set and later matches index
 * columns to them by Id.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectIndexRecord {

    public int Id {
      get;
      set;
    }

    public int ObjectId {
      get;
      set;
    }

    public string Name {
      get;
      set;
    }

    public bool IsUnique {
      get;
      set;
    }

    public bool IsPrimaryKey {
      get;
      set;
    }

  }

}
