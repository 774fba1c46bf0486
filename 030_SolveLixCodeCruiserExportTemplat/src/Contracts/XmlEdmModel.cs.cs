namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contracts
{
    using System;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class XmlEdmModelTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Domain.OData.XmlEdmModelExport>
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            
            #line 5 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"

static string GetNullable(IObjectPropertyExport property)
{
    return string.Empty;
}

            
            #line default
            #line hidden
            this.Write(@"<edmx:Edmx Version=""4.0"" xmlns:edmx=""http://docs.oasis-open.org/odata/ns/edmx"">
  <edmx:DataServices>
  <Schema Namespace=""BusinessFramework.Contracts.Files"" xmlns=""http://docs.oasis-open.org/odata/ns/edm"">
      <ComplexType Name=""FileLinkBase"" Abstract=""true"">
        <Property Name=""Id"" Type=""Edm.Int32"" />
        <Property Name=""FileName"" Type=""Edm.String"" />
        <Property Name=""Length"" Type=""Edm.Int64"" />
        <Property Name=""CreateDate"" Type=""Edm.DateTimeOffset"" />
        <Property Name=""UploadLink"" Type=""Edm.String"" />
      </ComplexType>
      </Schema>
    <Schema Namespace=""BusinessFramework.WebAPI.Contracts.Files"" Alias=""Files"" xmlns=""http://docs.oasis-open.org/odata/ns/edm"">
      <ComplexType Name=""FileLink"" BaseType=""BusinessFramework.Contracts.Files.FileLinkBase"">
      </ComplexType>
    </Schema>

    <Schema Namespace=""");
            
            #line 25 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.NamespacePrefix));
            
            #line default
            #line hidden
            this.Write(".WebAPI.Contracts.DataObjects\" xmlns=\"http://docs.oasis-open.org/odata/ns/e" +
                    "dm\">\r\n");
            
            #line 26 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
foreach(IEntityExport entity in ScriptObject.Objects) 
{ 
            
            #line default
            #line hidden
            this.Write("      <EntityType Name=\"");
            
            #line 27 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
            
            #line default
            #line hidden
            this.Write("\">\r\n        <Key>\r\n");
            
            #line 30 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
 		foreach(var prop in entity.ObjectPKProperties) { 
            
            #line default
            #line hidden
            this.Write("          <PropertyRef Name=\"");
            
            #line 31 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.CodeName));
            
            #line default
            #line hidden
            this.Write("\" />\r\n");
            
            #line 32 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
  } 
            
            #line default
            #line hidden
            this.Write("        </Key>\r\n");
            
            #line 35 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
foreach(var obj in entity.GetAllObjectProperties().Where(p => p.FieldType == EntityFieldType.Plain)) { 
            
            #line default
            #line hidden
            this.Write("          <Property Name=\"");
            
            #line 36 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(obj.CodeName));
            
            #line default
            #line hidden
            this.Write("\" Type=\"");
            
            #line 36 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetModelType(obj, Context.TypesManager)));
            
            #line default
            #line hidden
            this.Write("\"");
            
            #line 36 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(GetNullable(obj)));
            
            #line default
            #line hidden
            this.Write(" />\r\n");
            
            #line 37 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
}
            
            #line default
            #line hidden
            this.Write("      </EntityType>      \r\n");
            
            #line 39 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
}
            
            #line default
            #line hidden
            this.Write(@"      
    </Schema>
    <Schema Namespace=""Services"" xmlns=""http://docs.oasis-open.org/odata/ns/edm"">
      <EntityContainer Name=""Container"">
");
            
            #line 43 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
 foreach(IEntityExport entity in ScriptObject.Objects) { 
            
            #line default
            #line hidden
            this.Write("        <EntitySet Name=\"");
            
            #line 44 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
            
            #line default
            #line hidden
            this.Write("\" EntityType=\"");
            
            #line 44 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.NamespacePrefix));
            
            #line default
            #line hidden
            this.Write(".WebAPI.Contracts.DataObjects.");
            
            #line 44 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
            
            #line default
            #line hidden
            this.Write("\"/>\r\n");
            
            #line 45 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contracts\XmlEdmModel.cs.tt"
} 
            
            #line default
            #line hidden
            this.Write("      </EntityContainer>\r\n    </Schema>\r\n  </edmx:DataServices>\r\n</edmx:Edmx>" +
                    "\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
