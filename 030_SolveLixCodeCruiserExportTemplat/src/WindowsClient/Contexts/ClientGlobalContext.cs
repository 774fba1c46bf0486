/*
 * Renders a client-side class for one global context. The class carries the context's description
 * as its summary and implements the interface named by ScriptObject.InterfaceCodeName.
 * ScriptObject.Data is cast to GlobalContext both for the description and for the property list,
 * so a Data object of another type raises InvalidCastException before any property is written. For
 * each property, TransformText writes its description as a doc comment, then a public property
 * whose type comes from TypesManager.GetTypeCodeName and whose getter throws
 * NotImplementedException. The buffer is returned after the class and namespace are closed.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Contexts
{
    using SolveLix.CodeCruiser.Data.Contexts;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Export.Data.Contexts;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using GEN = SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Contexts;


    /// <inheritdoc />
    /// Class to produce the template output
    #line 6 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ClientGlobalContext : BaseTransformation<ClientGlobalContextExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // Only the client global context interface namespaces are printed, since the emitted
            // class refers to nothing but its interface and the property types.
            this.PrintUsings(Usings.ClientGlobalContextInterfaces);

            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 10 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            // Opens the namespace and starts the class's XML summary, which the GlobalContext
            // description fills.
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((GlobalContext)ScriptObject.Data).Description));
            // The class is written as public and not sealed, with the name taken from
            // Context.ClassName.
            this.Write("\r\n    /// </summary>\r\n    public class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" : ");
            // The implemented interface comes from the export's InterfaceCodeName, not from the
            // GlobalContext data.
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.InterfaceCodeName));
#line 17 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            this.Write("\r\n    {    \r\n");
#line 18 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            // One read-only property per GlobalContext property, in enumeration order. With no
            // properties, the class body is empty.
            foreach(var property in ((GlobalContext)ScriptObject.Data).Properties)
            {

#line default
#line hidden
            this.Write("        /// <summary>\r\n        /// ");
#line 20 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Description));
            this.Write("\r\n        /// </summary>\r\n        public ");
#line 22 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            // GetTypeCodeName maps the property to the C# type name written before the property
            // name.
            this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetTypeCodeName(property)));
            this.Write(" ");
#line 22 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
            // The emitted getter has no backing data and always throws NotImplementedException,
            // and no setter is written.
            this.Write("\r\n        {\r\n            get { throw new NotImplementedException(); }\r\n        }\r\n");
#line 26 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientGlobalContext.tt"
            }
            
            #line default
            #line hidden
            // Closes the class and the namespace with no trailing line break.
            this.Write("    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
