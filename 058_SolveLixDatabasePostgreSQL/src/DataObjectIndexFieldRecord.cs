/*
 * Links one index, by ObjectId and IndexId, to one of its columns by ColumnId.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectIndexFieldRecord {

    public int ObjectId {
      get;
      set;
    }

    public int IndexId {
      get;
      set;
    }

    public int ColumnId {
      get;
      set;
    }

  }

}
