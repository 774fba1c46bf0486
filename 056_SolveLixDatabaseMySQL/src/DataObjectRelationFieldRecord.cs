/*
 * Pairs a child column with a parent column of the relation whose Id equals RelationId.
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectRelationFieldRecord
    {
        public string RelationId { get; set; }
        
        public int ChildColumnId { get; set; }
        
        public int ParentColumnId { get; set; }
    }
}
