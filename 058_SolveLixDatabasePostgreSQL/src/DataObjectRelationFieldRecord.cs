/*
 * Pairs a child column id with a parent column id for one relation, which the loader finds by
 * RelationId.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectRelationFieldRecord {

    public int RelationId {
      get;
      set;
    }

    public int ChildColumnId {
      get;
      set;
    }

    public int ParentColumnId {
      get;
      set;
    }

  }

}
