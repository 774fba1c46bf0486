using System;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects.ExtraSettings.Object;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MySQL.ObjectProperties
{
    /// <summary>
    /// MySQL object properties.
    /// </summary>
    public enum MySQLProperties : int
    {
        #region None

        /// <summary>
        /// Values are grouped in numbered blocks (1, 100, 200, 300), so adding members inside a
        /// block shifts no other block's numbers.
        /// </summary>
        None = 0,

        #endregion

        #region Database Model Create

        #region Discriptor

        /// <summary>
        /// Database object name.
        /// <see cref="DatabaseObject.Name"/>
        /// </summary>
        ObjectName = 1,
        /// <summary>
        /// Implicit values continue from ObjectName: Schema = 2, ObjectType = 3, ViewBody = 4.
        /// </summary>
        Schema,
        ObjectType,

        ViewBody,

        #endregion

        #region Fields

        /// <summary>
        /// <see cref="DatabaseFieldSettings.Name"/>
        /// </summary>
        FieldName = 100,
        /// <summary>
        /// <see cref="DatabaseFieldSettings.SqlType"/>
        /// </summary>
        FieldSqlType,
        /// <summary>
        /// <see cref="DatabaseFieldSettings.Length"/>
        /// </summary>
        FieldLength,
        /// <summary>
        /// <see cref="DatabaseFieldSettings.Precision"/>
        /// </summary>
        FieldPrecision,
        /// <summary>
        /// <see cref="DatabaseFieldSettings.Scale"/>
        /// </summary>
        FieldScale,
        /// <summary>
        /// Field members count up from FieldName = 100, so FieldIdentitySeed is 106 and
        /// FieldNullable is 111; inserting a member in the middle renumbers all that follow.
        /// </summary>
        FieldIdentitySeed,
        FieldIdentityIncrement,
        /// <summary>
        /// Field compted body.
        /// </summary>
        FieldComputedBody,
        FieldDefaultValue,
        FieldType,
        FieldNullable,

        #endregion

        #region Indexes

        /// <summary>
        /// Index name.
        /// <see cref="IDatabaseObjectSettings.Name"/>
        /// </summary>
        IndexName = 200,
        /// <summary>
        /// IndexFields is 201.
        /// </summary>
        IndexFields,

        #endregion

        #region Relations

        /// <summary>
        /// <see cref="IDatabaseObjectSettings.Name"/>
        /// </summary>
        RelationName = 300,
        /// <summary>
        /// Relation child object.
        /// </summary>
        RelationChild,
        /// <summary>
        /// Relation parent object.
        /// </summary>
        RelationParent,
        /// <summary>
        /// Relation child fields.
        /// </summary>
        RelationChildFields,
        /// <summary>
        /// Relation parent fields.
        /// </summary>
        RelationParentFields,
        /// <summary>
        /// Relation members count up from 300, making RelationOnDeleteAction 305 and
        /// RelationOnUpdateAction 306.
        /// </summary>
        RelationOnDeleteAction,
        RelationOnUpdateAction,

        #endregion

        #endregion
    }
}
