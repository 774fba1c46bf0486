/*
 * Describes a data field by name, alias and aggregation name. A field is built from a string or
 * from a member-selecting lambda, whose dotted path becomes the alias. Equality and hashing use
 * only name and alias.
 */
using BusinessFramework.Contracts.GuiSettings.Fields.Aggregations;
using System;
using System.Linq.Expressions;

namespace BusinessFramework.Contracts.GuiSettings.Fields.Aggregations
{
    public class Field(string name, string? aggregation = null) : IEquatable<Field>
    {
		private string? _alias;

		public string Name { get; set; } = name; //getter and setter needed for serialization!
		
		/// <summary>
		/// A null aggregation is stored as the name of FieldAggregationType.None.
		/// </summary>
		public string? Aggregation { get; set; } = aggregation ?? FieldAggregationType.None.ToString(); //getter and setter needed for serialization!

		/// <summary>
		/// An unset alias reads as Name, so Field("Id") equals Field("Id") with Alias "Id".
		/// </summary>
		public string? Alias
		{
            get
            {
                return _alias ?? Name;
            }
            set
            {
				_alias = value;
			}
        }



        public static Field FromProperty<T, TValue>(Expression<Func<T, TValue>> property) 
		{
            return CreateField(property);
        }

		public static Field FromName(string name)
		{
			return  new Field(name);
        }

        public static Field FromAlias(string alias)
        {
            return new Field(alias) {Alias = alias}; ;
        }

        public static Field FromProperty<T, TValue>(Expression<Func<T, TValue>> property, FieldAggregationType aggregationType)
        {
			return CreateField(property, aggregationType);
        }

        /// <summary>
        /// Sets only Name; the alias falls back to it and the aggregation to None.
        /// </summary>
        public static Field<T, TValue> FromProperty<T, TValue>(string name)
		{
			return new Field<T, TValue>(name);
		}

        public static Field<T, TValue> FromProperty<T, TValue>(string name, FieldAggregationType aggregationType)
        {
            return new Field<T, TValue>(name, aggregationType);
        }

        private static Field<T, TValue> CreateField<T, TValue>(Expression<Func<T, TValue>> property) 
		{
            // A body like x => (object)x.Id wraps the member in a conversion, so its operand is
            // unwrapped; any other body shape fails the cast.
            MemberExpression expression = (property.Body is UnaryExpression unary) ? (MemberExpression)unary.Operand : (MemberExpression)property.Body;
            // Drops the lambda parameter from the printed path: x => x.Customer.Name gives alias
            // Customer.Name and Name "Name".
            var alias = string.Join(".", expression.ToString().Split('.')[1..]);

			return new Field<T, TValue>(expression.Member.Name) { Alias = string.IsNullOrEmpty(alias) ? expression.Member.Name : alias, Aggregation = nameof(FieldAggregationType.None) };
        }

        private static Field<T, TValue> CreateField<T, TValue>(Expression<Func<T, TValue>> property, FieldAggregationType aggregationType)
        {
            MemberExpression expression = (property.Body is UnaryExpression unary) ? (MemberExpression)unary.Operand : (MemberExpression)property.Body;
            var alias = string.Join(".", expression.ToString().Split('.')[1..]);

            return new Field<T, TValue>(expression.Member.Name) { Alias = string.IsNullOrEmpty(alias) ? expression.Member.Name : alias, Aggregation = aggregationType.ToString() };
        }

        public bool Equals(Field? other)
        {
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other)) 
			{ 
				return true; 
			}

			// Aggregation is not compared, matching GetHashCode.
			return Name == other.Name && Alias == other.Alias;
        }

        public override bool Equals(object? obj)
        {
			return Equals(obj as Field);
		}

        public override int GetHashCode()
        {
            return HashCode.Combine(Name, Alias);
        }

        public static bool operator == (Field lhs, Field rhs)
        {
            // Null on the left equals only null; a null right operand reaches Equals and yields
            // false.
            return lhs is null ? rhs is null : lhs.Equals(rhs);
        }

        public static bool operator !=(Field lhs, Field rhs)
        {
            return !(lhs==rhs);
        }

        /// <summary>
        /// Lets a plain string stand in for a Field, with default alias and aggregation.
        /// </summary>
        public static implicit operator Field(string name) { return FromName(name); }

    }

    /// <summary>
    /// Typed variant returned by the factory methods; the aggregation enum is stored by its name.
    /// </summary>
    public class Field<T, D>(string name, FieldAggregationType aggregationType = FieldAggregationType.None) : Field(name, aggregationType.ToString()) { }
}
