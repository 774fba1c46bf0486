/*
 * Builds the C# source for one part of a partial DependencyInjectionConfig class, whose
 * ConfigureClientContexts method registers client global contexts with per-session lifetime.
 * TransformText writes into GenerationEnvironment in a fixed order: the using directives, a
 * namespace header from Context.Namespace, the class and method opening, one registration line for
 * each entry of ScriptObject.Contexts, and then the closing braces. It returns the collected text.
 * Each registration names the context's InterfaceCodeName as the service type and its Name as the
 * implementation type.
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
    #line 7 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionClientGlobalContextsTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DependencyInjectionClientGlobalContextsTemplate : BaseTransformation<DependencyInjectionClientGlobalContextsExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // The dependency-injection namespace comes first, followed by the namespace groups for
            // the context interfaces and for their implementations, so that both type names
            // written in each registration can be resolved in the emitted file.
            this.PrintUsings("Microsoft.Extensions.DependencyInjection", Usings.ClientGlobalContextInterfaces, Usings.ClientGlobalContexts);

            // The leading line break separates the namespace declaration from the using block
            // written just before it.
            Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 11 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionClientGlobalContextsTemplate.tt"
            // The emitted method is private static inside a partial class, so only another part of
            // DependencyInjectionConfig can call it.
            this.Write("\r\n{\r\n    partial class DependencyInjectionConfig\r\n    {\r\n        private static void ConfigureClientContexts(IServicesCollection services)\r\n        {\r\n");
#line 17 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionClientGlobalContextsTemplate.tt"
            // Registrations follow the enumeration order of Contexts. With no contexts, the method
            // is still opened and closed, just with an empty body.
            foreach(var context in this.ScriptObject.Contexts)
            {

#line default
#line hidden
            // Twelve spaces of indentation place the line inside the emitted method body. For a
            // context with InterfaceCodeName IUserContext and Name UserContext, one pass writes
            // services.PerSession<IUserContext, UserContext>(); and a line break.
            this.Write("            services.PerSession<");
#line 19 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionClientGlobalContextsTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(context.InterfaceCodeName));
            this.Write(", ");
#line 19 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionClientGlobalContextsTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(context.Name));
            this.Write(">();\r\n");
#line 20 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionClientGlobalContextsTemplate.tt"
        }
        
        #line default
        #line hidden
        // Closes the method, the class and the namespace in that order. No line break follows the
        // last brace.
        this.Write("        }\r\n    }\r\n}");
        return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
