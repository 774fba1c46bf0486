/*
 * Links one column, by ColumnId, to an index of an object, matched by IndexId.
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectIndexFieldRecord
    {
        public string ObjectId { get; set; }
        
        public int IndexId { get; set; }

        public int ColumnId { get; set; }
    }
}
