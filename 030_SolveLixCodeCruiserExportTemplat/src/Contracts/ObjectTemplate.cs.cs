namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Contracts.Objects;
    using SolveLix.CodeCruiser.Data.Contracts.Types;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.DatatypeSystem.Contracts;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ObjectTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Contracts.Domain.IEntityExport>
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            
            #line 5 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"

base.PrintUsings("BusinessFramework.Contracts", "BusinessFramework.Contracts.DataObjects", "BusinessFramework.WebAPI.Contracts.Data.External", "BusinessFramework.WebAPI.Contracts.DataObjects", "BusinessFramework.WebAPI.Contracts.Metadata", ScriptObject.HasFileLinks ? "BusinessFramework.WebAPI.Contracts.Files.Storage" : string.Empty, Context.Usings.EntityKeys); 
string keyType = ScriptObject.GetKeyType(Context.TypesManager);
var type = ScriptObject.HasClassicId ? "ClassicApiEntity" : "AbstractApiEntity";
var typesManager = Context.TypesManager;
bool nokey = ScriptObject.ObjectPKProperties.Any();

            
            #line default
            #line hidden
            this.Write("namespace ");
            
            #line 14 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write(";\r\n    \r\npublic partial class ");
            
            #line 16 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write(" : ");
            
            #line 16 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(type));
            
            #line default
            #line hidden
            this.Write("<");
            
            #line 16 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            
            #line default
            #line hidden
            this.Write(">");
            
            #line 16 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.IsFileHolder ? ", IFileHolder" : string.Empty));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n    [JsonIgnore]\r\n    public override IDomainObject DomainKey => DomainObjects.");
            
            #line 19 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write("; \r\n\r\n    public ");
            
            #line 21 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write("()\r\n    {\r\n");
            
            #line 23 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
 foreach (var prop in ScriptObject.ObjectNonPKProperties.Where(p => p.Data is PlainDataObjectProperty {CodeDefault: not (null or "")}).Select(p => new { p.CodeName, propData = (PlainDataObjectProperty)p.Data })) {
            
            #line default
            #line hidden
            this.Write("        ");
            
            #line 24 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture( prop.CodeName));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 24 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture( prop.propData.CodeDefault));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 25 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
     }
            
            #line default
            #line hidden
            this.Write("    }\r\n");
            
            #line 27 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
  if (!ScriptObject.HasClassicId) foreach (var prop in ScriptObject.ObjectPKProperties) { WriteLine(Context.Transform(prop, Platform)); } 
            
            #line default
            #line hidden
            
            #line 28 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
foreach (var prop in ScriptObject.ObjectNonPKProperties) { WriteLine(Context.Transform(prop, Platform)); } 
            
            #line default
            #line hidden
            
            #line 29 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
if (!ScriptObject.HasClassicId) { 
            
            #line default
            #line hidden
            this.Write("    public override ");
            
            #line 30 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            
            #line default
            #line hidden
            this.Write(" GetKey()\r\n    {\r\n");
            
            #line 32 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
if(!nokey) { 
            
            #line default
            #line hidden
            this.Write("        return default(");
            
            #line 33 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            
            #line default
            #line hidden
            this.Write(");\r\n");
            
            #line 34 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
} else if (ScriptObject.HasMultiKey) {
            
            #line default
            #line hidden
            this.Write("        return new ");
            
            #line 35 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 35 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ",ScriptObject.ObjectPKProperties.Select(p => p.CodeName))));
            
            #line default
            #line hidden
            this.Write(");\r\n");
            
            #line 36 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
} else {
            
            #line default
            #line hidden
            this.Write("        return ");
            
            #line 37 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ObjectPKProperties.First().CodeName));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 38 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
}
            
            #line default
            #line hidden
            this.Write("            \r\n    }\r\n");
            
            #line 40 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
  if (!ScriptObject.IsExternalSource) { 
            
            #line default
            #line hidden
            this.Write("        \r\n    public bool IsNew()\r\n    {\r\n");
            
            #line 42 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
if(nokey){ 
            
            #line default
            #line hidden
            this.Write("        return ");
            
            #line 43 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ",ScriptObject.ObjectPKProperties.Select(p => $"Equals({p.CodeName}, default({Context.TypesManager.GetTypeCodeName(p)}))"))));
            
            #line default
            #line hidden
            this.Write(";\r\n    }\r\n");
            
            #line 45 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
} else { 
            
            #line default
            #line hidden
            this.Write("        return true;\r\n    }\r\n");
            
            #line 47 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
}  }
            
            #line default
            #line hidden
            
            #line 48 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
}
            
            #line default
            #line hidden
            this.Write("        \r\n    public ");
            
            #line 50 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write(" Clone()\r\n    {\r\n        var obj = new ");
            
            #line 52 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write("\r\n        {\r\n");
            
            #line 54 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
 foreach (var prop in ScriptObject.ObjectNonPKProperties.Where(p => p.FieldType == EntityFieldType.Plain)) 
{ string myName = prop.IsFileLink() && prop.Parent.Type == SysObjectType.Entity ? "FileLink_" + prop.CodeName : prop.CodeName ;
            
            #line default
            #line hidden
            this.Write("            ");
            
            #line 55 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(myName));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 55 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(myName));
            
            #line default
            #line hidden
            this.Write(",\r\n");
            
            #line 56 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
} 
            
            #line default
            #line hidden
            this.Write("        };\r\n\r\n");
            
            #line 59 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
if(ScriptObject.Type == SysObjectType.Entity && ScriptObject.HasClassicId){ 
            
            #line default
            #line hidden
            this.Write("        if (IsNew())\r\n        {\r\n");
            
            #line 61 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
 foreach(var prop in ScriptObject.ObjectNonPKProperties.Where(p => p.FieldType == EntityFieldType.NavigationParent && !typesManager.Manager.IsDataTypeExternalSourceEntity(p))) {
            
            #line default
            #line hidden
            this.Write("            if(");
            
            #line 62 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(" is global::BusinessFramework.Contracts.Interfaces.ITrackableObject &&\r\n               ((global::BusinessFramework.Contracts.Interfaces.ITrackableObject)");
            
            #line 63 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(").IsNew())  \r\n            {\r\n               obj.");
            
            #line 65 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture( prop.CodeName));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 65 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(";\r\n            }\r\n");
            
            #line 67 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
 }
            
            #line default
            #line hidden
            this.Write("        }\r\n");
            
            #line 69 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
 }
            
            #line default
            #line hidden
            this.Write("        return obj;\r\n    }\r\n");
            
            #line 71 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
 if (ScriptObject.IsFileHolder) { 
            
            #line default
            #line hidden
            this.Write("        \r\n\r\n    /// <inheritdoc />\r\n    public IEnumerable<UploadFileLink> GetUploadLinks()\r\n    {\r\n");
            
            #line 76 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
foreach(var prop in ScriptObject.FileLinkProperties) { 
            
            #line default
            #line hidden
            this.Write("        if (");
            
            #line 77 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(" != null && !string.IsNullOrEmpty(");
            
            #line 77 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(".UploadLink))\r\n        {\r\n            ");
            
            #line 79 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(".FieldId = DomainObjectPropertyKeys.");
            
            #line 79 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 79 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(";\r\n    \r\n            yield return new UploadFileLink(");
            
            #line 81 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(", this");
            
            #line 81 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(!string.IsNullOrEmpty(prop.FileStorageName) ? $", \"{prop.FileStorageName}\"" : string.Empty));
            
            #line default
            #line hidden
            this.Write(");\r\n        }\r\n");
            
            #line 83 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
}  
            
            #line default
            #line hidden
            this.Write("    }\r\n\r\n    /// <inheritdoc />\r\n    public IEnumerable<UploadFileLink> GetFileLinks()\r\n    {\r\n");
            
            #line 89 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
foreach(var prop in ScriptObject.FileLinkProperties) { 
            
            #line default
            #line hidden
            this.Write("           if (");
            
            #line 90 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(" != null)\r\n           {\r\n               ");
            
            #line 92 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(".FieldId = DomainObjectPropertyKeys.");
            
            #line 92 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CodeName));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 92 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(";\r\n\r\n               yield return new UploadFileLink(");
            
            #line 94 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write(", this");
            
            #line 94 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(!string.IsNullOrEmpty(prop.FileStorageName) ? $", \"{prop.FileStorageName}\"" : string.Empty));
            
            #line default
            #line hidden
            this.Write(");\r\n           }\r\n");
            
            #line 96 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
}  
            
            #line default
            #line hidden
            this.Write("    }\r\n");
            
            #line 98 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\ObjectTemplate.cs.tt"
} 
            
            #line default
            #line hidden
            this.Write("}");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
