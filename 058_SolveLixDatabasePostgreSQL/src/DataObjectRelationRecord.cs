/*
 * Holds one relation row; ParentId and ChildId name the two objects, and the loader drops the
 * relation if either object was not loaded.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectRelationRecord {

    public int Id {
      get;
      set;
    }

    public string Name {
      get;
      set;
    }

    public int ChildId {
      get;
      set;
    }

    public int ParentId {
      get;
      set;
    }

    public int ParentIndexId {
      get;
      set;
    }

    public bool IsDisabled {
      get;
      set;
    }

    public bool IsNotTrusted {
      get;
      set;
    }

    /// <summary>
    /// A single-letter code mapped by ToPostgreSQLRelationActionType; an unknown code throws.
    /// </summary>
    public string UpdateRefAction {
      get;
      set;
    }

    public string DeleteRefAction {
      get;
      set;
    }

    /// <summary>
    /// When set, the loader leaves the relation name null.
    /// </summary>
    public bool IsSystemNamed {
      get;
      set;
    }

  }

}
