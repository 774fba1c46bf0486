/*
 * Builds a flat list of action codes for a module: four CRUD entries for each non-system data
 * object, one status-change entry for each of its status-like fields, then one entry per server
 * action implementation. Data objects and server actions are each sorted by name. All data-object
 * entries come before any server-action entry, so a given module always yields the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.DataObjects;

namespace SolveLix.CodeCruiser.Data.Actions
{
    public static class ActionCatalogBuilder
    {
        public static IReadOnlyList<ActionCatalogEntry> Build(Module module)
        {
            if (module == null)
                throw new System.ArgumentNullException(nameof(module));

            var list = new List<ActionCatalogEntry>();

            // System data objects get no entries. Sorting by Name keeps the output independent of
            // the module's collection order.
            foreach (var dataObject in module.DataObjects.Where(x => !x.IsSystem).OrderBy(x => x.Name))
            {
                foreach (var crud in new[] { "create", "read", "update", "delete" })
                {
                    list.Add(new ActionCatalogEntry(
                        code: $"{dataObject.Name}.{crud}",
                        title: $"{crud} {dataObject.Name}",
                        kind: ActionCatalogKind.Crud,
                        entityName: dataObject.Name));
                }

                // A field named OrderStatus on Invoice yields code "Invoice.changeOrderStatus" and
                // title "Change Invoice.OrderStatus".
                foreach (var field in dataObject.GetPlainFields().Where(IsStatusLikeField))
                {
                    list.Add(new ActionCatalogEntry(
                        code: $"{dataObject.Name}.change{field.Name}",
                        title: $"Change {dataObject.Name}.{field.Name}",
                        kind: ActionCatalogKind.StatusChange,
                        entityName: dataObject.Name));
                }
            }

            // Implementations from every service are merged before sorting, so their entries
            // interleave across services. Server actions carry no entity name.
            foreach (var serverAction in module.ServerActionServices
                         .SelectMany(service => service.Implementations)
                         .OrderBy(action => action.Name))
            {
                list.Add(new ActionCatalogEntry(
                    code: serverAction.Name,
                    title: serverAction.Name,
                    kind: ActionCatalogKind.ServerAction,
                    entityName: null));
            }

            return list;
        }

        /// <summary>
        /// This is a substring match that ignores case: any field name containing "status" or
        /// "state" counts.
        /// </summary>
        private static bool IsStatusLikeField(PlainDataObjectProperty field)
        {
            return field.Name.AsSpan().Contains("status".AsSpan(), System.StringComparison.OrdinalIgnoreCase) ||
                   field.Name.AsSpan().Contains("state".AsSpan(), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
