/*
 * One foreign-key row. The loader keeps it only when both ParentId and ChildId name objects that
 * are already loaded.
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectRelationRecord
    {
        public string Id { get; set; }
        
        public string Name { get; set; }
        
        public string ChildId { get; set; }
        
        public string ParentId { get; set; }
        
        public int ParentIndexId { get; set; }
        
        public bool IsDisabled { get; set; }
        
        public bool IsNotTrusted { get; set; }
        
        /// <summary>
        /// Both action strings must exactly match one of the five texts StringExtensions maps, or
        /// converting the row throws.
        /// </summary>
        public string UpdateRefAction { get; set; }
        
        public string DeleteRefAction { get; set; }

        /// <summary>
        /// When true, the loaded relation gets a null name instead of Name.
        /// </summary>
        public bool IsSystemNamed { get; set; }
    }
}
