using System;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties {
    using System.Diagnostics;
    using System.Resources;
    using System.Globalization;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
        using System.Reflection;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode()]
    public class Resources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    ResourceManager temp = new ResourceManager("SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }

        public static string ColumnComputed {
            get {
                return ResourceManager.GetString("ColumnComputed", resourceCulture);
            }
        }

        public static string ColumnIdentity {
            get {
                return ResourceManager.GetString("ColumnIdentity", resourceCulture);
            }
        }

        public static string ColumnName {
            get {
                return ResourceManager.GetString("ColumnName", resourceCulture);
            }
        }

        public static string ColumnNameDesc {
            get {
                return ResourceManager.GetString("ColumnNameDesc", resourceCulture);
            }
        }

        public static string DatabaseDefault {
            get {
                return ResourceManager.GetString("DatabaseDefault", resourceCulture);
            }
        }

        public static string DatabaseDefaultDesc {
            get {
                return ResourceManager.GetString("DatabaseDefaultDesc", resourceCulture);
            }
        }

        public static string DataObjectType_Table {
            get {
                return ResourceManager.GetString("DataObjectType_Table", resourceCulture);
            }
        }

        public static string DataObjectType_View {
            get {
                return ResourceManager.GetString("DataObjectType_View", resourceCulture);
            }
        }

        public static string DeleteAction {
            get {
                return ResourceManager.GetString("DeleteAction", resourceCulture);
            }
        }

        public static string DeleteActionDesc {
            get {
                return ResourceManager.GetString("DeleteActionDesc", resourceCulture);
            }
        }

        public static string FieldType_Computed {
            get {
                return ResourceManager.GetString("FieldType_Computed", resourceCulture);
            }
        }

        public static string FieldType_Identity {
            get {
                return ResourceManager.GetString("FieldType_Identity", resourceCulture);
            }
        }

        public static string FieldType_Regular {
            get {
                return ResourceManager.GetString("FieldType_Regular", resourceCulture);
            }
        }

        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }

        public static string IsIdentity {
            get {
                return ResourceManager.GetString("IsIdentity", resourceCulture);
            }
        }

        public static string IsIdentityDesc {
            get {
                return ResourceManager.GetString("IsIdentityDesc", resourceCulture);
            }
        }

        public static string IsSystemNamed {
            get {
                return ResourceManager.GetString("IsSystemNamed", resourceCulture);
            }
        }

        public static string IsSystemNamedDesc {
            get {
                return ResourceManager.GetString("IsSystemNamedDesc", resourceCulture);
            }
        }

        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }

        public static string LengthDesc {
            get {
                return ResourceManager.GetString("LengthDesc", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NameDesc {
            get {
                return ResourceManager.GetString("NameDesc", resourceCulture);
            }
        }

        public static string Nullable {
            get {
                return ResourceManager.GetString("Nullable", resourceCulture);
            }
        }

        public static string NullableDesc {
            get {
                return ResourceManager.GetString("NullableDesc", resourceCulture);
            }
        }

        public static string PlatformName {
            get {
                return ResourceManager.GetString("PlatformName", resourceCulture);
            }
        }

        public static string Precision {
            get {
                return ResourceManager.GetString("Precision", resourceCulture);
            }
        }

        public static string PrecisionDesc {
            get {
                return ResourceManager.GetString("PrecisionDesc", resourceCulture);
            }
        }

        public static string PrimaryKey {
            get {
                return ResourceManager.GetString("PrimaryKey", resourceCulture);
            }
        }

        public static string RefSchemaName {
            get {
                return ResourceManager.GetString("RefSchemaName", resourceCulture);
            }
        }

        public static string RefTableName {
            get {
                return ResourceManager.GetString("RefTableName", resourceCulture);
            }
        }

        public static string Relation {
            get {
                return ResourceManager.GetString("Relation", resourceCulture);
            }
        }

        public static string RelationActionType_Cascade {
            get {
                return ResourceManager.GetString("RelationActionType_Cascade", resourceCulture);
            }
        }

        public static string RelationActionType_NoAction {
            get {
                return ResourceManager.GetString("RelationActionType_NoAction", resourceCulture);
            }
        }

        public static string RelationActionType_SetDefault {
            get {
                return ResourceManager.GetString("RelationActionType_SetDefault", resourceCulture);
            }
        }

        public static string RelationActionType_SetNull {
            get {
                return ResourceManager.GetString("RelationActionType_SetNull", resourceCulture);
            }
        }

        public static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }

        public static string ScaleDesc {
            get {
                return ResourceManager.GetString("ScaleDesc", resourceCulture);
            }
        }

        public static string SchemaName {
            get {
                return ResourceManager.GetString("SchemaName", resourceCulture);
            }
        }

        public static string SchemaNameDesc {
            get {
                return ResourceManager.GetString("SchemaNameDesc", resourceCulture);
            }
        }

        public static string SqlType {
            get {
                return ResourceManager.GetString("SqlType", resourceCulture);
            }
        }

        public static string SqlTypeDesc {
            get {
                return ResourceManager.GetString("SqlTypeDesc", resourceCulture);
            }
        }

        public static string SystemNamedName {
            get {
                return ResourceManager.GetString("SystemNamedName", resourceCulture);
            }
        }

        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }

        public static string TableName {
            get {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }

        public static string TableNameDesc {
            get {
                return ResourceManager.GetString("TableNameDesc", resourceCulture);
            }
        }

        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        public static string TypeDesc {
            get {
                return ResourceManager.GetString("TypeDesc", resourceCulture);
            }
        }

        public static string UpdateAction {
            get {
                return ResourceManager.GetString("UpdateAction", resourceCulture);
            }
        }

        public static string UpdateActionDesc {
            get {
                return ResourceManager.GetString("UpdateActionDesc", resourceCulture);
            }
        }

        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
    }
}
