/*
 * Generates a ConfigureDomainCollectionManagers method for the partial DependencyInjectionConfig
 * class, registering a collection manager for each entity of ScriptObject.Entities with
 * per-session lifetime. After the usings and the namespace header, the loop writes one
 * registration per entity. Each registration exposes the same manager under three type arguments:
 * the generic IObjectCollectionManager built from the entity's CodeName and its key type, an
 * I-prefixed entity-specific interface, and the implementing class. The entity's key type comes
 * from GetKeyType with Context.TypesManager. The buffer is returned once the closing braces are
 * written.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Console
{
    using SolveLix.Common;
    using SolveLix.CodeCruiser.Data;
    using SolveLix.CodeCruiser.Data.Actions;
    using SolveLix.CodeCruiser.Data.Contracts;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Data.Workflows;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Data.Actions.Implementations;
    using SolveLix.CodeCruiser.Data.Contexts;
    using SolveLix.CodeCruiser.Data.Contracts.Actions;
    using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
    using SolveLix.CodeCruiser.Data.Contracts.Screens;
    using SolveLix.CodeCruiser.Data.Contracts.Validation;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Workflows;
    using SolveLix.CodeCruiser.Export.Data.WinClient;
    using GEN = SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Console;



    /// <inheritdoc />
    /// Class to produce the template output
    #line 9 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DependencyInjectionCollectionManagersTemplate : BaseTransformation<DependencyInjectionCollectionManagersExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // Two of the entries carry a {0} placeholder instead of a fixed namespace. They are
            // given to PrintUsings together with the literal namespaces and the entity, entity key
            // and enum type groups.
            PrintUsings("System", "BusinessFramework.Client.Contracts.DataObjects.Interfaces", "Microsoft.Extensions.DependencyInjection", "{0}.Client.Services.Contracts.DomainModel", "{0}.Client.ServerServices.DomainModel", Usings.Entities, Usings.EntityKeys, Usings.EnumTypes);

            // Opens the namespace on a new line after the using block.
            Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 20 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
            // Private static in a partial class, so only another part of DependencyInjectionConfig
            // can call the emitted method.
            this.Write("\r\n{\r\n    partial class DependencyInjectionConfig\r\n    {\r\n        private static void ConfigureDomainCollectionManagers(IServicesCollection services)\r\n        {\r\n");
#line 25 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
            // One registration per entity, in enumeration order. With no entities the method body
            // stays empty.
            foreach(var entity in this.ScriptObject.Entities)
            {

#line default
#line hidden
            // Opens the first type argument as the generic manager interface. The entity name and
            // its key type are filled in next.
            this.Write("            services.PerSession<IObjectCollectionManager<");
#line 27 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
            this.Write(", ");
#line 27 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
            // GetKeyType resolves the key type name through Context.TypesManager. Example: an
            // entity Order whose key type comes back as Guid produces
            // IObjectCollectionManager<Order, Guid>.
            this.Write(this.ToStringHelper.ToStringWithCulture(entity.GetKeyType(Context.TypesManager)));
            this.Write(">, I");
#line 27 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
            this.Write("CollectionManager, ");
#line 27 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
            // For Order the full line reads services.PerSession<IObjectCollectionManager<Order,
            // Guid>, IOrderCollectionManager, OrderCollectionManager>();
            this.Write("CollectionManager>();\r\n");
#line 28 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionCollectionManagersTemplate.tt"
        }
        
        #line default
        #line hidden
        // Closes the method, the class and the namespace, with no line break after the last brace.
        this.Write("        }\r\n    }\r\n}");
        return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
