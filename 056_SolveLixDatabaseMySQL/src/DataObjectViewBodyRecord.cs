/*
 * Carries a view's body text, which the loader copies onto the loaded object with the same
 * ObjectId.
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectViewBodyRecord
    {
        public string ObjectId { get; set; }
        
        public string SchemaName { get; set; }
        
        public string Name { get; set; }

        public string Body { get; set; }
    }
}
