using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    /// <summary>
    /// Provides a base implementation for data types in the system, encapsulating common properties and methods.
    /// </summary>
    public abstract class DataType : IDataType,
        IEquatable<IDataType>
    {
        #region Public Properties

        #region Abstract

        /// <summary>
        /// Gets the name of the data type.
        /// </summary>
        public abstract string Name { get; }

        #endregion

        #region Virtual

        /// <summary>
        /// Gets the serialization name for the data type.
        /// </summary>
        /// <param name="typeManager">The type manager used to resolve the name.</param>
        /// <returns>The serialization name.</returns>
        public abstract string GetSerializationName(IDataTypeManager typeManager);

        #endregion

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two specified instances of <see cref="DataType"/> are equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>True if the instances are equal; otherwise, false.</returns>
        public static bool operator ==(DataType left, DataType right)
        {
            // This calls the static object.Equals, so two nulls compare equal and a single null
            // compares unequal without dereferencing. Otherwise it dispatches to the virtual
            // Equals(object) of the left operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="DataType"/> are not equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>True if the instances are not equal; otherwise, false.</returns>
        public static bool operator !=(DataType left, DataType right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataType"/> class with the specified GUID and optional base data type key.
        /// </summary>
        /// <param name="guid">The unique identifier for the data type.</param>
        /// <param name="baseDataTypeKey">The optional key for the base data type.</param>
        protected DataType(Guid guid, Guid? baseDataTypeKey = null)
        {
            // The Guid is assigned only here, which keeps the hash code stable for dictionary and
            // set keys.
            Guid = guid;
            BaseDataTypeKey = baseDataTypeKey;
        }

        /// <summary>
        /// Gets the unique identifier for the data type.
        /// </summary>
        public Guid Guid { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the data type has a base data type.
        /// </summary>
        public bool HasBase => BaseDataTypeKey != null;
        /// <summary>
        /// HasBase reads this property, so an override also changes HasBase.
        /// </summary>
        public virtual Guid? BaseDataTypeKey { get; private set; }

        /// <summary>
        /// Retrieves the code name associated with this data type.
        /// </summary>
        /// <param name="manager">The <see cref="IDataTypeManager"/> used to manage data types.</param>
        /// <returns>The code name as a string.</returns>
        public virtual string GetCodeName(IDataTypeManager manager) 
            => Name;

        /// <summary>
        /// Determines if this data type is a value type.
        /// </summary>
        /// <returns>True if the type is a value type; otherwise, false.</returns>
        /// <param name="manager">Type manager that will be used to query inheritance in some cases (e.g. classifications)</param>
        public virtual bool IsValueType(IDataTypeManager manager = default)
            => false;

        /// <summary>
        /// A null key always yields null. Without a manager, the base type is resolved through the
        /// global lookup on the Guid; otherwise the manager resolves it.
        /// </summary>
        public IDataType GetBaseDataType(IDataTypeManager manager) => BaseDataTypeKey == null? null : manager == null? DataTypeExtensions.GetDataType(BaseDataTypeKey.Value) : manager.GetDataType(BaseDataTypeKey.Value);

        #region IEquatable<IDataType> Members

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The other instance to compare.</param>
        /// <returns>True if the instances are equal; otherwise, false.</returns>
        public bool Equals(IDataType other)
        {
            // The operand is typed as IDataType, so this is a reference null check and not the
            // DataType operator.
            if (other == null)
            {
                return false;
            }

            // Identity is the Guid alone; Name and base key play no part.
            return Guid.Equals(other.Guid);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Equals(object) requires the exact same runtime type, while Equals(IDataType)
            // compares only the Guid. A subclass instance with the same Guid is therefore equal
            // through one overload but not the other.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast selects the Equals(IDataType) overload, which does the Guid comparison.
            return Equals((DataType) obj);
        }

        /// <summary>
        /// Gets the hash code for the data type.
        /// </summary>
        /// <returns>The hash code of the GUID.</returns>
        public override int GetHashCode() => Guid.GetHashCode();

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
