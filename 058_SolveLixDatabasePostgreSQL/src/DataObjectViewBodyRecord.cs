/*
 * Holds the body text for one object; the loader assigns Body to the view settings of the object
 * with the same ObjectId.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectViewBodyRecord {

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

    public string? Body {
      get;
      set;
    }

  }

}
