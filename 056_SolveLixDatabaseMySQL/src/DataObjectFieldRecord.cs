/*
 * Holds one column row as read by the field query. MySQLDatabaseLoadManager turns it into a
 * MySQLField, or drops it when ColumnType matches no known type descriptor.
 */
namespace SolveLix.Database.MySQL
{
    public sealed class DataObjectFieldRecord
    {
        public string ObjectId { get; set; }
        
        public int ColumnId { get; set; }
        
        public string Name { get; set; }
        
        public string DataType { get; set; }

        public string ColumnType { get; set; }

        /// <summary>
        /// When converted, a length above int.MaxValue becomes 0 and smaller values are kept.
        /// </summary>
        public ulong Length { get; set; }
        
        public byte Precision { get; set; }
        
        public sbyte Scale { get; set; }
        
        public string Collation { get; set; }
        
        public bool IsNullable { get; set; }
        
        public bool IsIdentity { get; set; }
        
        public bool IsComputed { get; set; }

        public bool IsRowguid { get; set; }
        
        /// <summary>
        /// Seed and increment are object-typed and go through Convert.ToInt32. A conversion failure
        /// is swallowed, so the setting keeps its prior value.
        /// </summary>
        public object IdentitySeed { get; set; }
        
        public object IdentityIncrement { get; set; }
        
        public string ComputedBody { get; set; }
        
        public string DefaultValue { get; set; }
    }
}
