/*
 * Wraps one result row as a dynamic object whose members are the column names, so callers can
 * write row.Name. The row is stored as a column-name list plus a values array aligned by index.
 * Either the array is supplied directly, or it is built from a name-to-value dictionary.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;

namespace SolveLix.CodeCruiser.Data.DataQueries
{
    public sealed class DataSourceResult : DynamicObject, IDataSourceResult
    {
        /// <summary>
        /// Picks only the listed columns, in list order. For example, properties [Id, Name] with
        /// row {Id:5, Name:"A", X:1} gives [5, "A"]. A listed name absent from the dictionary makes
        /// the dictionary indexer throw.
        /// </summary>
        private static object[] ConvertDapperRowToValues(IList<string> properties, IDictionary<string, object> value)
        {
            var result = new object[properties.Count];
            for (int i = 0; i < properties.Count; i++)
            {
                var prop = properties[i];
                result[i] = value[prop];
            }
            return result;
        }

        public DataSourceResult(IList<string> properties, IDictionary<string, object> value)
            : this(properties, ConvertDapperRowToValues(properties, value))
        {
        }

        /// <summary>
        /// Both references are stored as given, so later changes through Set are visible to whoever
        /// owns the values array.
        /// </summary>
        public DataSourceResult(IList<string> properties, object[] values)
        {
            Properties = properties;
            Values = values;
        }

        private IList<string> Properties { get; set; }
        private object[] Values { get; set; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var index = ResolveIndex(binder.Name);
            if (index < 0)
            {
                // Returning false makes dynamic member access fail at runtime instead of yielding
                // null.
                result = null;
                return false;
            }
            result = Values[index];
            return true;
        }
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            return Set(binder.Name, value);
        }

        /// <summary>
        /// Only existing columns can be written; unknown names return false and nothing is added.
        /// </summary>
        public bool Set(string name, object value)
        {
            var index = ResolveIndex(name);
            if (index < 0)
            {
                return false;
            }
            Values[index] = value;
            return true;
        }

        private int ResolveIndex(string name)
        {
            // Linear search that returns the first match, so if a name appears twice, the later
            // column cannot be reached by name.
            return Properties.IndexOf(name);
        }
    }
}
