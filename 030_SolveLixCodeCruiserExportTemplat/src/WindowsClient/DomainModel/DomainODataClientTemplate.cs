/*
 * Generates a sealed ODataClient subclass for the domain model. Its constructor forwards the root
 * URI and timeout to the base class, and GetEdmModel reads the model through an EdmModelReader. It
 * also has two switch methods that translate between OData type names and entity CLR types. Both
 * switches are filled from the same ScriptObject.Entities collection in the same order, so each
 * entity appears once in each direction. ResolveTypeFromName maps the full OData name to
 * typeof(entity), and ResolveNameFromType maps the entity's simple type name back to that full
 * name. Any name or type not listed falls through to a default returning null.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.WinClient;
    using SolveLix.Common;

    using GEN = SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel;


    /// <inheritdoc />
    /// Class to produce the template output
    #line 7 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DomainODataClientTemplate : BaseTransformation<DomainODataClientExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // Microsoft.OData.Edm supplies IEdmModel for GetEdmModel. The {0}.Contracts.OData
            // entry has a placeholder instead of a fixed namespace. The entity namespaces let the
            // switch cases name the entity types directly.
            this.PrintUsings("System", "BusinessFramework.Client.Connection", "Microsoft.OData.Edm", "{0}.Contracts.OData", this.Usings.Entities);

            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 11 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            // The emitted class is sealed and named by Context.ClassName, deriving from
            // ODataClient.
            this.Write("\r\n{\r\n    public sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 14 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            this.Write(" : ODataClient\r\n    {\r\n        public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 16 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            // Writes the constructor, the GetEdmModel override and the opening of
            // ResolveTypeFromName's switch, with the entity cases written next.
            this.Write("(Uri rootUri, Int32 timeout)\r\n            : base(rootUri, timeout)\r\n        {\r\n        }\r\n\r\n        protected override IEdmModel GetEdmModel()\r\n        {\r\n            var edmReader = new EdmModelReader();\r\n            return edmReader.ReadModel();\r\n        }\r\n\r\n        protected override Type ResolveTypeFromName(string typeName)\r\n        {\r\n            switch (typeName)\r\n            {\r\n");
#line 28 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            // Each entity adds one case to ResolveTypeFromName. ClassName values must be distinct,
            // because each becomes a case label and a duplicate label would not compile.
            foreach(var entity in this.ScriptObject.Entities)
            {

#line default
#line hidden
        // The case label is built as NamespacePrefix + ".WebAPI.Contracts.DataObjects." +
        // ClassName. Example: prefix Shop and class Customer give case
        // "Shop.WebAPI.Contracts.DataObjects.Customer": return typeof (Customer);
        this.Write("                case \"");
#line 30 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.NamespacePrefix));
#line 30 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(".WebAPI.Contracts.DataObjects.");
#line 30 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
                this.Write("\":\r\n                    return typeof (");
#line 31 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
                this.Write(");\r\n");
#line 32 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            }
            
            #line default
            #line hidden
            // Names that match no entity return null. The text then closes the first switch and
            // opens ResolveNameFromType, which switches on type.Name.
            this.Write("                default:\r\n                    return null;\r\n            }\r\n        }\r\n\r\n        protected override string ResolveNameFromType(Type type)\r\n        {\r\n            switch (type.Name)\r\n            {\r\n");
#line 41 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            // The reverse mapping walks the same entity collection, so every type resolved above
            // can be turned back into its name.
            foreach(var entity in this.ScriptObject.Entities)
            {

#line default
#line hidden
        // Here the case label is just the simple ClassName, because type.Name carries no
        // namespace.
        this.Write("                case \"");
#line 43 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
                // The returned name is built exactly as the label of the forward switch. For
                // Customer with prefix Shop, it returns
                // "Shop.WebAPI.Contracts.DataObjects.Customer", which leads back to typeof
                // (Customer).
                this.Write("\":\r\n                    return \"");
#line 44 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.NamespacePrefix));
#line 44 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(".WebAPI.Contracts.DataObjects.");
#line 44 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.ClassName));
                this.Write("\";\r\n");
#line 45 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\DomainODataClientTemplate.tt"
            }
            
            #line default
            #line hidden
            // Unknown types return null. The text then closes the switch, the method, the class
            // and the namespace without a trailing line break.
            this.Write("                default:\r\n                    return null;\r\n            }\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
