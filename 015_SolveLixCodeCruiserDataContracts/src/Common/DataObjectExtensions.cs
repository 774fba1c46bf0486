/*
 * Extension helpers over data-object contracts: one derives a navigation property name for a
 * parent object, and two list the fields of an object or entity that are outside its key. The two
 * field helpers treat a null object, a null field list or a missing key as empty or absent rather
 * than throwing, and they drop null entries from what they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public static class DataObjectExtensions
    {
        /// <summary>
        /// The candidate is the target's CodeName, passed through Pluralize unless pluralize is
        /// false, and it goes to GenerateUniqueName together with the names of the parent's
        /// existing properties.
        /// </summary>
        public static string GetUniqueNavigationPropertyName(this IDataObject parent, IDataObject navigationTo, bool pluralize = true)
        {
            string name = pluralize ? navigationTo.CodeName.Pluralize(true) : navigationTo.CodeName;
            return parent.Properties.Select(p => p.Name).GenerateUniqueName(name);
        }

        public static IEnumerable<IEntityField> GetNonKeyProperties(this IDomainObject? obj)
        {
            if (obj == null)
            {
                return Enumerable.Empty<IEntityField>();
            }

            IEnumerable<IEntityField> properties = obj.GetProperties() ?? Enumerable.Empty<IEntityField>();

            IEnumerable<IEntityField>? keyFields = obj.Key?.Fields;
            if (keyFields == null)
            {
                return properties.Where(p => p != null);
            }

            return properties.Where(p => p != null && !keyFields.Contains(p));
        }
        public static IEnumerable<IEntityField> GetNonKeyFields(this IEntity obj)
        {
            if (obj == null)
            {
                return Enumerable.Empty<IEntityField>();
            }

            var fields = obj.Fields ?? Enumerable.Empty<IEntityField>();

            IEnumerable<IEntityField>? keyFields = obj.Key?.Fields;
            if (keyFields == null)
            {
                return fields.Where(p => p != null);
            }

            return fields.Where(p => p != null && !keyFields.Contains(p));
        }
    }
}
