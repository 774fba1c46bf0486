/*
 * One index row per object. The loader keeps only rows with IsPrimaryKey set and turns them into
 * object-key indexes.
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectIndexRecord
    {
        public int Id { get; set; }

        public string ObjectId { get; set; }

        public string Name { get; set; }
        
        public bool IsUnique { get; set; }
        
        public bool IsPrimaryKey { get; set; }
    }
}
