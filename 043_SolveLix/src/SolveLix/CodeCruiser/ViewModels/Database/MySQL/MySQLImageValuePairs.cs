/*
 * Builds the icon-and-label lists that the MySQL view models bind their combo boxes to, covering
 * object types, field types and relation actions. Each list comes from an iterator that creates
 * pairs through an ImageValuePairFactory. A Lazy turns each iterator into an array once, on first
 * read, and every later read returns that same array. Short image keys are turned into full names
 * through MySQLViewModelManager.ImageGroup.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.MySQL.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using Resources = SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public class MySQLImageValuePairs
    {
        /// <summary>
        /// The view models shown read this instance, so their lists are built once and shared among
        /// them.
        /// </summary>
        public static readonly MySQLImageValuePairs Instance = new MySQLImageValuePairs();

        private readonly Lazy<ImageValuePair<MySQLDataObjectType>[]> _objectType;
        private readonly Lazy<ImageValuePair<MySQLFieldType>[]> _fieldType;
        private readonly Lazy<ImageValuePair<MySQLRelationActionType>[]> _relationActionType;

        public MySQLImageValuePairs()
        {
            // Lazy<T> built from a factory with no mode argument uses ExecutionAndPublication, so
            // concurrent first reads still run each iterator only once.
            _objectType = new Lazy<ImageValuePair<MySQLDataObjectType>[]>(() => GetObjectType().ToArray());
            _fieldType = new Lazy<ImageValuePair<MySQLFieldType>[]>(() => GetFieldType().ToArray());
            _relationActionType = new Lazy<ImageValuePair<MySQLRelationActionType>[]>(() => GetRelationActionType().ToArray());
        }

        public ImageValuePair<MySQLDataObjectType>[] ObjectTypes
        {
            // Returns the same array instance on every call, shared by every combo bound to it.
            get { return _objectType.Value; }
        }

        public ImageValuePair<MySQLFieldType>[] FieldTypes
        {
            get { return _fieldType.Value; }
        }

        public ImageValuePair<MySQLRelationActionType>[] RelationActionTypes
        {
            get { return _relationActionType.Value; }
        }

        private IEnumerable<ImageValuePair<MySQLDataObjectType>> GetObjectType()
        {
            var factory = new ImageValuePairFactory<MySQLDataObjectType, Resources >(GetImageFullName);

            // The yield order is the order the combo shows: Table, then View.
            yield return factory.Create(MySQLDataObjectType.Table, "table", nameof(Resources.DataObjectType_Table));
            yield return factory.Create(MySQLDataObjectType.View, "view", nameof(Resources.DataObjectType_View));
        }

        private IEnumerable<ImageValuePair<MySQLFieldType>> GetFieldType()
        {
            var factory = new ImageValuePairFactory<MySQLFieldType, Resources>(GetImageFullName);

            // Field kinds appear as regular, identity and computed, each with its own column icon
            // key.
            yield return factory.Create(MySQLFieldType.Regular, "column", nameof(Resources.FieldType_Regular));
            yield return factory.Create(MySQLFieldType.Identity, "column-identity", nameof(Resources.FieldType_Identity));
            yield return factory.Create(MySQLFieldType.Computed, "column-computed", nameof(Resources.FieldType_Computed));
        }

        private IEnumerable<ImageValuePair<MySQLRelationActionType>> GetRelationActionType()
        {
            var factory = new ImageValuePairFactory<MySQLRelationActionType, Resources>(GetImageFullName);

            // Actions appear in this order: no action, cascade, set null, set default.
            yield return factory.Create(MySQLRelationActionType.NoAction, "relation-action-no-action", nameof(Resources.RelationActionType_NoAction));
            yield return factory.Create(MySQLRelationActionType.Cascade, "relation-action-cascade", nameof(Resources.RelationActionType_Cascade));
            yield return factory.Create(MySQLRelationActionType.SetNull, "relation-action-set-null", nameof(Resources.RelationActionType_SetNull));
            yield return factory.Create(MySQLRelationActionType.SetDefault, "relation-action-set-default", nameof(Resources.RelationActionType_SetDefault));
        }

        /// <summary>
        /// Passed to each factory to turn a short image key such as "column-identity" into the
        /// image group's full name.
        /// </summary>
        private string GetImageFullName(string image)
        {
            return MySQLViewModelManager.ImageGroup.GetFullName(image);
        }
    }
}
