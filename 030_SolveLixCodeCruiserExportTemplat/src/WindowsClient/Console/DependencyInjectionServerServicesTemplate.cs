/*
 * Emits the ConfigureServerServices method of the partial DependencyInjectionConfig class,
 * registering each server action service with per-session lifetime. The model is a
 * DependencyInjectionClientSideServerServicesExport. The usings are printed first, then the
 * namespace and method header. One registration line is written for each entry of
 * ScriptObject.Services, and the closing braces follow. The buffer is returned as the file text.
 * Each line pairs a service's InterfaceCodeName with its CodeName as service and implementation
 * types.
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
    using SolveLix.CodeCruiser.Export.Data.Domain;
    using SolveLix.CodeCruiser.Export.Data.Workflows;
    using SolveLix.CodeCruiser.Export.Data.WinClient;
    using GEN = SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Console;


    /// <inheritdoc />
    /// Class to produce the template output
    #line 7 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionServerServicesTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DependencyInjectionServerServicesTemplate : BaseTransformation<DependencyInjectionClientSideServerServicesExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // The server action service interface and implementation namespace groups follow the
            // dependency-injection namespace, so both type names in each registration are in scope
            // in the emitted file.
            this.PrintUsings("Microsoft.Extensions.DependencyInjection", Usings.ServerActionServiceInterfaces, Usings.ServerActionServices);

            // Begins a new line after the usings and opens the namespace declaration.
            Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 11 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionServerServicesTemplate.tt"
            // The method is emitted as private static inside a partial class, so only another part
            // of DependencyInjectionConfig can call it.
            this.Write("\r\n{\r\n    partial class DependencyInjectionConfig\r\n    {\r\n        private static void ConfigureServerServices(IServicesCollection services)\r\n        {\r\n");
#line 18 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionServerServicesTemplate.tt"
            // Services appear in enumeration order. An empty collection still yields a method that
            // opens and closes, with nothing inside.
            foreach(var service in this.ScriptObject.Services)
            {

#line default
#line hidden
            // Example: InterfaceCodeName IPricingService with CodeName PricingService gives
            // services.PerSession<IPricingService, PricingService>(); indented twelve spaces into
            // the method body.
            this.Write("            services.PerSession<");
#line 20 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionServerServicesTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(service.InterfaceCodeName));
            this.Write(", ");
#line 20 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionServerServicesTemplate.tt"
            // CodeName supplies the implementation type, matching the client service template
            // rather than the context one.
            this.Write(this.ToStringHelper.ToStringWithCulture(service.CodeName));
            this.Write(">();\r\n");
#line 21 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionServerServicesTemplate.tt"
        }
        
        #line default
        #line hidden
        // Closes the method, the class and the namespace without a trailing line break.
        this.Write("        }\r\n    }\r\n}");
        return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
