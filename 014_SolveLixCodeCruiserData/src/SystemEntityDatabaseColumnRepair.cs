/*
 * Repair fills in a blank column name of each mapped plain property on a system data object with
 * the property's own name, and Validate then checks every system data object and throws on the
 * first one with a blank or repeated column. Properties whose DatabaseMapping is null are skipped
 * by both methods. Running Repair first means Validate can only fail on blank names that were not
 * repaired, or on duplicates.
 */
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Gives the mapped properties of system entities a database column name and checks that
    /// each system entity maps its properties to distinct, named columns.
    /// </summary>
    public static class SystemEntityDatabaseColumnRepair
    {
        public static void Repair(Module module)
        {
            foreach (var property in module.DataObjects.Where(o => o.IsSystem).SelectMany(o => o.GetPlainProperties()))
            {
                // Only mappings with a blank name are filled, so an explicitly named column is
                // kept as it is.
                if (property.DatabaseMapping != null && string.IsNullOrWhiteSpace(property.DatabaseMapping.Name))
                {
                    property.DatabaseMapping.Name = property.Name;
                }
            }
        }

        public static void Validate(Module module)
        {
            foreach (var dataObject in module.DataObjects.Where(o => o.IsSystem))
            {
                var columns = dataObject.GetPlainProperties().Where(p => p.DatabaseMapping != null).Select(p => p.DatabaseMapping.Name).ToArray();
                if (columns.Any(string.IsNullOrWhiteSpace))
                {
                    throw new InvalidOperationException($"System entity '{dataObject.Name}' has a property without a database column.");
                }
                // Column names are compared ignoring case, so "Id" and "ID" fall into one group of
                // two; the error then names the key of the first such group.
                var duplicate = columns.GroupBy(c => c, StringComparer.OrdinalIgnoreCase).FirstOrDefault(g => g.Count() > 1);
                if (duplicate != null)
                {
                    throw new InvalidOperationException($"System entity '{dataObject.Name}' maps several properties to column '{duplicate.Key}'.");
                }
            }
        }
    }
}
