/*
 * Renders a sealed client-side class that exposes a server global context. Its values are fetched
 * over HTTP the first time any property is read. The emitted class keeps a private DTO field,
 * _data. Its constructor creates an IControllerClient for the context's RouteName from the
 * injected IControllerClientFactory. A private Init method posts to the controller's URI and
 * stores the DTO only while _data is still null. Each generated property calls Init and then
 * returns the DTO member of the same name, so every property name must also exist on the DTO.
 * ScriptObject.Data.Data is the GlobalContext and is cast where its description, DTO name and
 * properties are read.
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
    #line 7 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class ClientSideServerGlobalContext : BaseTransformation<ClientSideServerGlobalContextExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // System and the connection contracts namespace are included alongside the server
            // global context interfaces. The emitted constructor and field use
            // IControllerClientFactory and IControllerClient from the connection contracts.
            PrintUsings("System", "BusinessFramework.Client.Contracts.Connection", Usings.ServerGlobalContextInterfaces);

            // Starts with a space and two line breaks before the namespace declaration, so the
            // namespace is separated from the usings by a blank line.
            this.Write(" \r\n\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 13 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// ");
            // The description is read from the GlobalContext held at ScriptObject.Data.Data. The
            // interface name below comes from ScriptObject.Data itself.
            this.Write(this.ToStringHelper.ToStringWithCulture(((GlobalContext)ScriptObject.Data.Data).Description));
            this.Write("\r\n    /// </summary>\r\n    public sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" : ");
            // The emitted class implements the interface named by the export wrapper's
            // InterfaceCodeName.
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.InterfaceCodeName));
#line 20 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            this.Write("\r\n    {    \r\n\t    private ");
            // The field type uses DtoCodeName without a cast, while the HttpPost type argument
            // below reads it through a GlobalContext cast. Both read the same object, so the field
            // and the posted type agree.
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Data.DtoCodeName));
#line 21 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            this.Write(" _data;\r\n\t    \r\n\t    /// <summary>\r\n        /// Initializes a new instance of the <see cref=\"T:System.Object\"/> class.\r\n        /// </summary>\r\n        public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            // The constructor is the only place ControllerClient is assigned. The route name
            // passed to clientFactory.Create binds this instance to one controller route.
            this.Write("(IControllerClientFactory clientFactory)\r\n        {\r\n            ControllerClient = clientFactory.Create(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Data.RouteName));
#line 26 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            // Init fetches only while _data is null. After a successful, non-null response, later
            // property reads reuse the stored DTO without another request. If the post returns
            // null, the next property read tries again.
            this.Write("\");\r\n        }\r\n\r\n        private IControllerClient ControllerClient { get; set; }\r\n\r\n\t\tprivate void Init()\r\n\t\t{\r\n\t\t    if(_data == null)\r\n\t\t\t{\r\n\t\t\t   var uri = ControllerClient.CreateUri();\r\n\t\t\t   _data = ControllerClient.HttpPost<");
            // HttpPost is typed with the DTO class, so the response is deserialized straight into
            // the field's type.
            this.Write(this.ToStringHelper.ToStringWithCulture(((GlobalContext)ScriptObject.Data.Data).DtoCodeName));
#line 34 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            this.Write(">(uri.ToString());\r\n\t\t\t}\r\n\t\t}\r\n");
#line 37 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            // One property per GlobalContext property. Each getter goes through Init, so whichever
            // property is read first triggers the single fetch.
            foreach(var property in ((GlobalContext)ScriptObject.Data.Data).Properties)
            {

#line default
#line hidden
            this.Write("        /// <summary>\r\n        /// ");
#line 39 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Description));
            this.Write("\r\n        /// </summary>\r\n\t\tpublic ");
#line 41 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            // The property type comes from TypesManager.GetTypeCodeName. It must be compatible
            // with the DTO member returned by the getter.
            this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetTypeCodeName(property)));
            this.Write(" ");
#line 41 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
            // The getter calls Init before dereferencing _data. Reading _data first would
            // dereference a null field on the first access.
            this.Write("\r\n\t\t{\r\n            get\r\n\t\t\t{ \r\n\t\t\t    Init();\r\n\t\t\t\treturn _data.");
#line 45 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
            // The DTO member is accessed by the same name as the property. Example: a property
            // Currency yields return _data.Currency;
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
            // Only a getter is written, so the emitted properties are read-only.
            this.Write(";\r\n\t\t\t}\r\n        }\r\n");
#line 48 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Contexts\ClientSideServerGlobalContext.tt"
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
