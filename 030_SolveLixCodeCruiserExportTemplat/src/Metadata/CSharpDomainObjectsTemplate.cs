/*
 * Builds C# source text for the static class DomainObjects and then one sealed XDomainObject class
 * per object. DomainObjects holds a singleton field per object plus an ObjResolver built from all
 * of those fields. Each object class derives from DomainObject<entity type, itself>. Its
 * constructor registers every property through AddProperty, passing the DomainObjectKeys and
 * DomainObjectPropertyKeys constants emitted by CSharpDomainKeysTemplate. Besides the object's own
 * fields, the property list gains an extra int "FileLink_" entry for each file-link field.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Export.Data.Contracts;
    using Export.Data.Contracts.Domain;
    using Export.Data.Contracts.Templates;
    using DatatypeSystem.Contracts;
    using Export.Data.Metadata;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CSharpDomainObjectsTemplate : BaseTransformation<CSharpMetadataObjectsExport> {
        
        public override string TransformText() {
            this.PrintUsings(
                    "System",
                    Context.Usings.Entities,
                    Context.Usings.FileLink,
                    Context.Usings.CommonMetadata);
            // Context.Usings.Entities serves as the format string, and NamespacePrefix fills {0}.
            // When Entities is null, a prefix "Shop" gives "Shop.WebAPI.Contracts.DataObjects".
            var domainObjectsNamespace = string.Format(Context.Usings.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     Domain objects\r\n    /// </summary>\r\n    pub" +
                    "lic static class DomainObjects\r\n    {\r\n");
 // The sorted list is materialized once and reused, so the fields, the ObjResolver arguments and
 // the per-object classes all share one order.
 var objects = ScriptObject.Objects.OrderBy(o => o.CodeName).ToList(); foreach(var obj in objects) { 
            this.Write("        public static readonly ");
            this.Write(this.ToStringHelper.ToStringWithCulture(obj.CodeName));
            this.Write("DomainObject ");
            this.Write(this.ToStringHelper.ToStringWithCulture(obj.CodeName));
            this.Write(" = new();\r\n");
 } 
            this.Write("        public static readonly DomainMetadataDictionary ObjResolver = new(");
            // The arguments are the field names written just above. C# runs static field
            // initializers in textual order, so those fields already hold their instances when
            // ObjResolver is created.
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", objects.Select(o => o.CodeName))));
            this.Write(");\r\n    }\r\n    \r\n\r\n\r\n    //--\r\n");
 foreach(var dObj in objects) {
                // The global:: prefix makes the entity type resolve from the root namespace, not
                // from the emitted namespace.
                var dsObjType = $"global::{domainObjectsNamespace}.{dObj.CodeName}";
                // The capacity equals the child count. The list grows past it when file-link
                // entries are added.
                var properties = new List<DomainProperty>(dObj.Children.Count());

                foreach(var property in dObj.Children) {
                    var dataType = property.GetDataType(TypesManager.Manager);
                    properties.Add(new DomainProperty(property.CodeName, dataType, property, false, property.IsSystem));
                    // Example: a file-link field "Photo" yields "Photo" and "FileLink_Photo". The
                    // second entry is an Int flagged as the file-link id field, and both entries
                    // keep the same source property.
                    if(dataType.IsFileLink()) {
                        properties.Add(new DomainProperty("FileLink_" + property.CodeName, StandardDataTypes.Int, property, true, property.IsSystem));
                    }
                }
                    
            this.Write("    #region ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("\r\n\r\n    public sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("DomainObject : DomainObject<");
            this.Write(this.ToStringHelper.ToStringWithCulture(dsObjType));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("DomainObject>\r\n    {\r\n        public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("DomainObject()\r\n            : base(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("\", DomainObjectKeys.");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write(", ");
            // This count includes the extra file-link entries, so it can exceed dObj.Children.
            this.Write(this.ToStringHelper.ToStringWithCulture(properties.Count));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.IsSystem.ToString().ToLower()));
            this.Write(")\r\n        {\r\n");
 // Sorting by CodeName here and in the declaration loop below keeps the assignments and the
 // property declarations in the same order.
 foreach(var prop in properties.OrderBy(p => p.CodeName)) { 
            this.Write("            ");
            this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            this.Write(" = AddProperty(new DomainProperty<");
            // The generic type argument is the name TypesManager gives for the property's data
            // type; for a file-link id entry that is the Int type.
            this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetPersistedEntityPropertyTypeCodeName(prop.DataType)));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dsObjType));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("DomainObject>(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            this.Write("\", DomainObjectPropertyKeys.");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write(".");
            // This uses the source field's name, not prop.CodeName, so "FileLink_Photo" refers to
            // the same key constant as "Photo".
            this.Write(this.ToStringHelper.ToStringWithCulture(prop.Property.CodeName));
            this.Write(", this, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(prop.IsFileLinkIdField.ToString().ToLower()));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(prop.IsSystem.ToString().ToLower()));
            this.Write("));\r\n");
 } 
            this.Write("        }\r\n\r\n        ");
 foreach(var prop in properties.OrderBy(p => p.CodeName)) { 
            this.Write("\r\n        public DomainProperty<");
            this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetPersistedEntityPropertyTypeCodeName(prop.DataType)));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dsObjType));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dObj.CodeName));
            this.Write("DomainObject> ");
            this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            // The private setter leaves the emitted constructor as the only place that assigns
            // each property.
            this.Write(" { get; private set; }\r\n");
 } 
            this.Write("    }\r\n    #endregion\r\n");
 } 
            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Holds one property to emit. CodeName is the emitted member name and Property is the
        /// source field, so the two names differ for file-link id entries.
        /// </summary>
        private sealed class DomainProperty {
            public DomainProperty(string codeName, DataTypeHandle dataType, ISysFieldExport property, bool isFileLinkIdField, bool isSystem) {
                CodeName = codeName;
                DataType = dataType;
                Property = property;
                IsFileLinkIdField = isFileLinkIdField;
                IsSystem = isSystem;

            }
            public string CodeName { get; }
            public DataTypeHandle DataType { get; }
            public ISysFieldExport Property { get; }
            public bool IsFileLinkIdField { get; }
            public bool IsSystem { get; }
        }
    }
}
