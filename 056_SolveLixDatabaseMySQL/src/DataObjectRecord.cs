/*
 * One table or view row. Type is trimmed and lower-cased, then matched against "base table" and
 * "view".
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectRecord
    {
        public string ObjectId { get; set; }
        
        public string SchemaName { get; set; }
        
        public string Name { get; set; }
        
        public string Type { get; set; }
    }
}
