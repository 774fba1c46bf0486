using SolveLix.DatatypeSystem.Contracts.Serialization;
using System;
using System.ComponentModel;
using System.Text;

namespace SolveLix.DatatypeSystem.Contracts
{
    /// <summary>
    /// Defines a DataType reference within the type system.  This is immutable and both boxed and unboxed
    /// referenced can be used interchangable...to handle boxed values make sure you use the
    /// Equals(object) and GetHashcode() overrides rather than the public object == object operator.
    /// </summary>
    [DataTypeHandleJsonConverter]
    [Serializable]
    public struct DataTypeHandle : IEquatable<DataTypeHandle>
    {
        [Browsable(false)]
        public Guid Guid { get; private set;}

        [Browsable(false)]
        public bool IsNullable { get; private set; } // Layered on the nominal type ... orthogonal.

        [Browsable(false)]
        public bool IsCollection {get; private set;} // Layered on the nominal type ... orthogonal.

        /// <summary>
        /// Gets whether this is an empty instance.  This instanc eis used to initialize empty instances of methods and fields.
        /// </summary>
        public static readonly DataTypeHandle Empty = default;

        /// <summary>
        /// Creates a reference to either a known or unknown datatype by guid.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="isNullable"></param>
        /// <param name="isCollection"></param>
        public DataTypeHandle(Guid guid, bool isNullable = false, bool isCollection = false)
            : this()
        {
            Guid = guid;
            IsCollection = isCollection;
            IsNullable = isNullable;
        }
        
        public DataTypeHandle AsNotCollection()
        {
            // Nullability is kept; only the collection flag is cleared.
            return new DataTypeHandle(Guid, IsNullable, false);
        }

        public string GetSerializationName(IDataTypeManager typeManager)
        {
            // An arg may be empty if not declared as a parameter and only appears in the body of a method like labels,errors and similar.
            if (IsEmpty)
                return null;
            
            // The whole handle, flags included, is passed to the lookup; the suffixes are added
            // here from the flags.
            var dataType = typeManager.GetDataType(this);
            var serializationName = new StringBuilder(dataType.GetSerializationName(typeManager));
            // Suffix order is fixed: a nullable collection of a type serialized as "Foo" yields
            // "Foo?[]", never "Foo[]?".
            if (IsNullable)
                serializationName.Append("?");
            if (IsCollection)
                serializationName.Append("[]");
            return serializationName.ToString();
        }

        /// <summary>
        /// All three fields must match the default, so a handle with an empty Guid but a flag set
        /// is not empty and will be looked up.
        /// </summary>
        public bool IsEmpty => Equals(Empty);
        
        #region IEquatable Implementation 

        public static bool operator ==(DataTypeHandle left, DataTypeHandle right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DataTypeHandle left, DataTypeHandle right)
        {
            return !left.Equals(right);
        }

        public bool Equals(DataTypeHandle other)
        {
            return Guid.Equals(other.Guid) && IsCollection == other.IsCollection && IsNullable == other.IsNullable;
        }

        public override bool Equals(object obj)
        {
            // A null or a boxed value of another type is never equal.
            if (ReferenceEquals(null, obj)) return false;
            if (obj is DataTypeHandle dataTypeHandle) // Only use Equals if references the same type...
                return Equals(dataTypeHandle);
            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Guid.GetHashCode();
                // Overflow wraps under unchecked. A bool hashes to 1 or 0, so a Guid hash of 2
                // with IsCollection true gives 2 * 397 ^ 1 = 795.
                hashCode = (hashCode * 397) ^ IsCollection.GetHashCode();
                hashCode = (hashCode * 397) ^ IsNullable.GetHashCode();
                return hashCode;
            }
        }

        #endregion

        public override string ToString()
        {
            return $"{Guid:N}, IsCollection: {IsCollection}, IsNullable: {IsNullable}";
        }
    }
}
