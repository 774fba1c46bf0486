/*
 * Presents a table entity as a data source whose rows come either from a database query or from
 * generated sample values. Name, code name and the entity properties forward to the wrapped
 * entity. Equality and hashing also delegate to it, so two sources over equal entities compare
 * equal. GetResults falls back to sample rows when no query is given or fake rows are forced, and
 * otherwise hands the query to GetRealResults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.Database.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.DataQueries
{
	[Obsolete]
	public sealed partial class TableEntityDataSource
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly ITableEntity _entity;
		#endregion

		#region Constructors

		public TableEntityDataSource(ITableEntity entity)
		{
			_entity = entity;
		}

		#endregion

		#region Target Contract [Set by Constructor]

		public string Name
		{
			get { return _entity.Name; }
		}

		public string CodeName
		{
			get { return _entity.CodeName; }
		}

		public IEntity Entity
		{
			get { return _entity; }
		}

		public IEntity PrimaryEntity
		{
			// Returns the same wrapped table entity as Entity.
			get { return Entity; }
		}

		#endregion

		#region Interface Method Overrides

		public IEnumerable<IDataSourceResult> GetResults(IDbQuery dbQuery, int takeRecords = 10, bool forceFakeResults = false)
		{
			// With the default takeRecords of 10 and a null query, this yields ten sample rows.
			if (dbQuery == null || forceFakeResults)
				return GetFakeResults(takeRecords);

			return GetRealResults(dbQuery, takeRecords);
		}

		#endregion

		#region Object Method Overrides

		public bool Equals(TableEntityDataSource other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			return _entity.Equals(other._entity);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			return obj is TableEntityDataSource && Equals((TableEntityDataSource) obj);
		}

		public override int GetHashCode()
		{
			return _entity.GetHashCode();
		}

		#endregion

		#region Privates

		private IEnumerable<IDataSourceResult> GetFakeResults(int takeRecords)
		{
			// The fields are read once, so every sample row shares the same names and column
			// order.
			IEntityField[] properties = Entity.Fields.ToArray();
			string[] propertyNames = properties.Select(p => p.Name).ToArray();

			// A takeRecords of zero or less yields no rows, and rows are only built as the caller
			// enumerates.
			for (int i = 0; i < takeRecords; i++)
			{
				object[] values = new object[properties.Length];

				for (int j = 0; j < properties.Length; j++)
				{
					values[j] = GetSampleValue(properties[j]);
				}

				yield return new DataSourceResult(propertyNames, values);
			}
		}

		/// <summary>
		/// Byte, Short, Int and Long all give a boxed int 100, Double and Float give the double
		/// 100.235, and unmatched type keys give null.
		/// </summary>
		private static object GetSampleValue(IEntityField property)
		{
			if (property.DataTypeKey == DataTypeGuids.Bool)
				return true;
			if (property.DataTypeKey == DataTypeGuids.String)
				return "text";
			// DateTime.Now is read on each call, so rows may carry different times.
			if (property.DataTypeKey == DataTypeGuids.DateTime)
				return DateTime.Now;
			if (property.DataTypeKey == DataTypeGuids.Byte ||
				property.DataTypeKey == DataTypeGuids.Short ||
				property.DataTypeKey == DataTypeGuids.Int ||
				property.DataTypeKey == DataTypeGuids.Long)
				return 100;
			if (property.DataTypeKey == DataTypeGuids.Double || property.DataTypeKey == DataTypeGuids.Float)
				return 100.235;

			return null;
		}

		#endregion
	}
}
