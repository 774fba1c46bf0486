/*
 * Supplies the PostgreSQL property keys and the property list that the base relation pair
 * controller uses to compare relations. The four key overrides tell the base which keys hold the
 * parent, the child and their field lists. GetObjectProperties yields the name first, then
 * whatever the base yields, then the update and delete actions.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.ObjectProperties;

namespace SolveLix.Database.PostgreSQL.Compare
{
    /// <summary>
    /// Represents pair controller for PostgreSQL table relation.
    /// </summary>
    /// <typeparam name="TPair">The type of the compared object.</typeparam>
    public sealed class PostgreSQLDataObjectRelationPairController<TPair>: DatabaseDataObjectRelationPairController<PostgreSQLDataObjectRelation, TPair, PostgreSQLProperties>
        where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        /// <inheritdoc />
        protected override PostgreSQLProperties ParentPropertyKey => PostgreSQLProperties.RelationParent;

        /// <inheritdoc />
        protected override PostgreSQLProperties ParentFieldsPropertyKey => PostgreSQLProperties.RelationParentFields;

        /// <inheritdoc />
        protected override PostgreSQLProperties ChildPropertyKey => PostgreSQLProperties.RelationChild;

        /// <inheritdoc />
        protected override PostgreSQLProperties ChildFieldsPropertyKey => PostgreSQLProperties.RelationChildFields;
        
        /// <inheritdoc />
        public override IEnumerable<ObjectProperty<PostgreSQLProperties>> GetObjectProperties(PostgreSQLDataObjectRelation obj)
        {
            // System-named relations emit no name property, so their names take no part in the
            // comparison; only explicitly named relations are compared by name.
            if (!obj.Settings.IsSystemNamed)
                yield return CreateProperty(PostgreSQLProperties.RelationName, obj.Settings.Name);
            
            foreach (var property in base.GetObjectProperties(obj))
                yield return property;

            // The referential actions are always emitted after the base properties, so a change in
            // update or delete behaviour shows up as a property difference.
            yield return CreateProperty(PostgreSQLProperties.RelationOnUpdateAction, obj.Settings.UpdateAction);
            yield return CreateProperty(PostgreSQLProperties.RelationOnDeleteAction, obj.Settings.DeleteAction);
        }
    }
}
