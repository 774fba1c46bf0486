/*
 * Builds the icon, value and label lists that the PostgreSQL editors use for object types, field
 * kinds and relation actions. Each list comes from an iterator that pairs an enum value with a
 * short image key and a resource name, using an ImageValuePairFactory. The short image key is
 * expanded into a full image name through PostgreSQLViewModelManager.ImageGroup. Each list is
 * built the first time it is read and then cached in a Lazy, so every later read returns the same
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    public class PostgreSQLImageValuePairs
    {
        /// <summary>
        /// View models read this shared instance, and its three caches are filled on first use. The
        /// constructor is public, so a separate instance keeps its own caches.
        /// </summary>
        public static readonly PostgreSQLImageValuePairs Instance = new PostgreSQLImageValuePairs();

        public PostgreSQLImageValuePairs()
        {
            // The Lazy instances use the default thread-safe mode, so the iterators run at most
            // once each and ToArray fixes the result as the cached array.
            _objectType = new System.Lazy<ImageValuePair<PostgreSQLDataObjectType>[]>(() => GetObjectType().ToArray());
            _fieldType = new System.Lazy<ImageValuePair<PostgreSQLFieldType>[]>(() => GetFieldType().ToArray());
            _relationActionType = new System.Lazy<ImageValuePair<PostgreSQLRelationActionType>[]>(() => GetRelationActionType().ToArray());
        }

        #region Fields
        private readonly System.Lazy<ImageValuePair<PostgreSQLDataObjectType>[]> _objectType;
        private readonly System.Lazy<ImageValuePair<PostgreSQLFieldType>[]> _fieldType;
        private readonly System.Lazy<ImageValuePair<PostgreSQLRelationActionType>[]> _relationActionType;
        #endregion

        public ImageValuePair<PostgreSQLDataObjectType>[] ObjectTypes => _objectType.Value;
        public ImageValuePair<PostgreSQLFieldType>[] FieldTypes => _fieldType.Value;
        public ImageValuePair<PostgreSQLRelationActionType>[] RelationActionTypes => _relationActionType.Value;

        private IEnumerable<ImageValuePair<PostgreSQLDataObjectType>> GetObjectType()
        {
            // The order of the yields sets the order shown in the combo box, and the resource name
            // given with nameof points to the localized label.
            var factory = new ImageValuePairFactory<PostgreSQLDataObjectType, Resources>(GetImageFullName);
            yield return factory.Create(PostgreSQLDataObjectType.Table, "table", nameof(Resources.DataObjectType_Table));
            yield return factory.Create(PostgreSQLDataObjectType.View, "view", nameof(Resources.DataObjectType_View));
        }

        private IEnumerable<ImageValuePair<PostgreSQLFieldType>> GetFieldType()
        {
            var factory = new ImageValuePairFactory<PostgreSQLFieldType, Resources>(GetImageFullName);
            yield return factory.Create(PostgreSQLFieldType.Regular, "column", nameof(Resources.FieldType_Regular));
            yield return factory.Create(PostgreSQLFieldType.Identity, "column-identity", nameof(Resources.FieldType_Identity));
            yield return factory.Create(PostgreSQLFieldType.Computed, "column-computed", nameof(Resources.FieldType_Computed));
        }

        private IEnumerable<ImageValuePair<PostgreSQLRelationActionType>> GetRelationActionType()
        {
            var factory = new ImageValuePairFactory<PostgreSQLRelationActionType, Resources>(GetImageFullName);
            yield return factory.Create(PostgreSQLRelationActionType.NoAction, "relation-action-no-action", nameof(Resources.RelationActionType_NoAction));
            yield return factory.Create(PostgreSQLRelationActionType.Cascade, "relation-action-cascade", nameof(Resources.RelationActionType_Cascade));
            yield return factory.Create(PostgreSQLRelationActionType.SetNull, "relation-action-set-null", nameof(Resources.RelationActionType_SetNull));
            yield return factory.Create(PostgreSQLRelationActionType.SetDefault, "relation-action-set-default", nameof(Resources.RelationActionType_SetDefault));
        }

        /// <summary>
        /// Turns a short key such as "table" into the full image name registered in the PostgreSQL
        /// image group.
        /// </summary>
        private string GetImageFullName(string image) => PostgreSQLViewModelManager.ImageGroup.GetFullName(image);
    }
}
