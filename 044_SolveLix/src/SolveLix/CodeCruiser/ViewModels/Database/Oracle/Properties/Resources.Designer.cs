using System.Diagnostics;
using System.Resources;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Globalization;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Column.
        /// </summary>
        public static string Column
        {
            get
            {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates whether this column is dynamically generated..
        /// </summary>
        public static string ColumnComputed
        {
            get
            {
                return ResourceManager.GetString("ColumnComputed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates whether this column is dynamically identified..
        /// </summary>
        public static string ColumnIdentity
        {
            get
            {
                return ResourceManager.GetString("ColumnIdentity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Column Name.
        /// </summary>
        public static string ColumnName
        {
            get
            {
                return ResourceManager.GetString("ColumnName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the name of the column within the database..
        /// </summary>
        public static string ColumnNameDesc
        {
            get
            {
                return ResourceManager.GetString("ColumnNameDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string DatabaseDefault
        {
            get
            {
                return ResourceManager.GetString("DatabaseDefault", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the default action.
        /// </summary>
        public static string DatabaseDefaultDesc
        {
            get
            {
                return ResourceManager.GetString("DatabaseDefaultDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Table.
        /// </summary>
        public static string DataObjectType_Table
        {
            get
            {
                return ResourceManager.GetString("DataObjectType_Table", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string DataObjectType_View
        {
            get
            {
                return ResourceManager.GetString("DataObjectType_View", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string DeleteAction
        {
            get
            {
                return ResourceManager.GetString("DeleteAction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the action taken when the original entry has been removed from the database..
        /// </summary>
        public static string DeleteActionDesc
        {
            get
            {
                return ResourceManager.GetString("DeleteActionDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Computed.
        /// </summary>
        public static string FieldType_Computed
        {
            get
            {
                return ResourceManager.GetString("FieldType_Computed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Identity.
        /// </summary>
        public static string FieldType_Identity
        {
            get
            {
                return ResourceManager.GetString("FieldType_Identity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regular.
        /// </summary>
        public static string FieldType_Regular
        {
            get
            {
                return ResourceManager.GetString("FieldType_Regular", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        public static string Index
        {
            get
            {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is Identity.
        /// </summary>
        public static string IsIdentity
        {
            get
            {
                return ResourceManager.GetString("IsIdentity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates whether the column consists of an identity key..
        /// </summary>
        public static string IsIdentityDesc
        {
            get
            {
                return ResourceManager.GetString("IsIdentityDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Named.
        /// </summary>
        public static string IsSystemNamed
        {
            get
            {
                return ResourceManager.GetString("IsSystemNamed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates whether the name of the item is system named..
        /// </summary>
        public static string IsSystemNamedDesc
        {
            get
            {
                return ResourceManager.GetString("IsSystemNamedDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string Length
        {
            get
            {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the landnum of the item..
        /// </summary>
        public static string LengthDesc
        {
            get
            {
                return ResourceManager.GetString("LengthDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the name of the database.
        /// </summary>
        public static string NameDesc
        {
            get
            {
                return ResourceManager.GetString("NameDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nullable.
        /// </summary>
        public static string Nullable
        {
            get
            {
                return ResourceManager.GetString("Nullable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates whether the column allows null values..
        /// </summary>
        public static string NullableDesc
        {
            get
            {
                return ResourceManager.GetString("NullableDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Platform.
        /// </summary>
        public static string PlatformName
        {
            get
            {
                return ResourceManager.GetString("PlatformName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Precision.
        /// </summary>
        public static string Precision
        {
            get
            {
                return ResourceManager.GetString("Precision", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the precision of the item..
        /// </summary>
        public static string PrecisionDesc
        {
            get
            {
                return ResourceManager.GetString("PrecisionDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Primary Key.
        /// </summary>
        public static string PrimaryKey
        {
            get
            {
                return ResourceManager.GetString("PrimaryKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schema Name.
        /// </summary>
        public static string RefSchemaName
        {
            get
            {
                return ResourceManager.GetString("RefSchemaName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ref Table Name.
        /// </summary>
        public static string RefTableName
        {
            get
            {
                return ResourceManager.GetString("RefTableName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Relation.
        /// </summary>
        public static string Relation
        {
            get
            {
                return ResourceManager.GetString("Relation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cascade.
        /// </summary>
        public static string RelationActionType_Cascade
        {
            get
            {
                return ResourceManager.GetString("RelationActionType_Cascade", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string RelationActionType_NoAction
        {
            get
            {
                return ResourceManager.GetString("RelationActionType_NoAction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string RelationActionType_SetDefault
        {
            get
            {
                return ResourceManager.GetString("RelationActionType_SetDefault", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Null.
        /// </summary>
        public static string RelationActionType_SetNull
        {
            get
            {
                return ResourceManager.GetString("RelationActionType_SetNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scale.
        /// </summary>
        public static string Scale
        {
            get
            {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the scale of the item..
        /// </summary>
        public static string ScaleDesc
        {
            get
            {
                return ResourceManager.GetString("ScaleDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schema Name.
        /// </summary>
        public static string SchemaName
        {
            get
            {
                return ResourceManager.GetString("SchemaName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the schema name of the item..
        /// </summary>
        public static string SchemaNameDesc
        {
            get
            {
                return ResourceManager.GetString("SchemaNameDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SQL Type.
        /// </summary>
        public static string SqlType
        {
            get
            {
                return ResourceManager.GetString("SqlType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the underlying SQL type..
        /// </summary>
        public static string SqlTypeDesc
        {
            get
            {
                return ResourceManager.GetString("SqlTypeDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Named.
        /// </summary>
        public static string SystemNamedName
        {
            get
            {
                return ResourceManager.GetString("SystemNamedName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Table.
        /// </summary>
        public static string Table
        {
            get
            {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Table Name.
        /// </summary>
        public static string TableName
        {
            get
            {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the name of the database table within the database..
        /// </summary>
        public static string TableNameDesc
        {
            get
            {
                return ResourceManager.GetString("TableNameDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type
        {
            get
            {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the type of the column within the database..
        /// </summary>
        public static string TypeDesc
        {
            get
            {
                return ResourceManager.GetString("TypeDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string UpdateAction
        {
            get
            {
                return ResourceManager.GetString("UpdateAction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicates the action taken when the original entry has been altered..
        /// </summary>
        public static string UpdateActionDesc
        {
            get
            {
                return ResourceManager.GetString("UpdateActionDesc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string View
        {
            get
            {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
    }
}
