/*
 * Deletes, from every data object in a module, each navigation property whose relation points at
 * an entity flagged IsSystemHidden. ShouldRemoveNavigation picks the target entity from the
 * navigation's field type, and the outer method removes matches through IDataObject.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Removes navigation members that target domain-system entities hidden in Designer.
    /// </summary>
    public static class HiddenSystemEntityNavigationRepair
    {
        public static void RemoveNavigationToHiddenSystemEntities(Module module)
        {
            foreach (var dataObject in module.DataObjects)
            {
                // ToArray takes a snapshot of the navigation properties, so removing one does not
                // change the sequence being iterated.
                foreach (var navigation in dataObject.GetNavigationProperties().ToArray())
                {
                    if (ShouldRemoveNavigation(navigation))
                    {
                        ((IDataObject)dataObject).RemoveProperty(navigation);
                    }
                }
            }
        }

        private static bool ShouldRemoveNavigation(INavigationDataObjectProperty navigation)
        {
            if (!(navigation is Data.DataObjects.NavigationDataObjectProperty property) ||
                property.Relation == null)
            {
                return false;
            }

            // A parent navigation points at the relation's parent entity, and both child kinds
            // point at its child entity. Any other field type gives null, and the property is
            // kept.
            IDataObject
                targetEntity = property.FieldType switch
                {
                    EntityFieldType.NavigationParent => property.Relation.ParentEntity,
                    EntityFieldType.NavigationChildSingle => property.Relation.ChildEntity,
                    EntityFieldType.NavigationChildCollection => property.Relation.ChildEntity,
                    _ => null,
                };

            return targetEntity != null && targetEntity.IsSystemHidden;
        }
    }
}
