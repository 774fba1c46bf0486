/*
 * Writes the ConfigureScreens method of the partial DependencyInjectionConfig class, registering a
 * keyed transient IScreenViewModel for each entry of ScriptObject.Screens. Unlike the per-session
 * registrations elsewhere, each screen's view model is registered with AddTransientKeyed. The key
 * is the screen's raw CodeName, and the implementation class name is built from the Pascal-cased
 * CodeName plus the suffix ScreenViewModel. The text goes into GenerationEnvironment after the
 * usings and namespace header and is returned after the closing braces.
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
    #line 7 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionScreensTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DependencyInjectionScreensTemplate : BaseTransformation<DependencyInjectionScreensExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // The screen usings come from Context.Usings.Screens, alongside the namespace that
            // declares IScreenViewModel and the dependency-injection namespace.
            PrintUsings("BusinessFramework.Client.Contracts.Screens", "Microsoft.Extensions.DependencyInjection", Context.Usings.Screens);

            // Starts the namespace declaration on a new line after the usings.
            Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 11 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionScreensTemplate.tt"
            // The emitted method is private static in a partial class, so it can only be called
            // from another part of DependencyInjectionConfig.
            this.Write("\r\n{\r\n    partial class DependencyInjectionConfig\r\n    {\r\n        private static void ConfigureScreens(IServicesCollection services)\r\n        {\r\n");
#line 15 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionScreensTemplate.tt"
            // Screens are registered in enumeration order. No screens means an empty but closed
            // method body.
            foreach(var screen in this.ScriptObject.Screens)
            {

#line default
#line hidden
            // All screens share IScreenViewModel as the service type, so the string key written
            // below is what tells them apart.
            this.Write("            services.AddTransientKeyed<IScreenViewModel, ");
#line 17 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionScreensTemplate.tt"
            // Only the class name goes through ToPascalCase. If ToPascalCase turns orderList into
            // OrderList, the class becomes OrderListScreenViewModel.
            this.Write(this.ToStringHelper.ToStringWithCulture( screen.CodeName.ToPascalCase()));
            this.Write("ScreenViewModel>(\"");
#line 17 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionScreensTemplate.tt"
            // The key is the unconverted CodeName inside double quotes. For that screen the full
            // line is services.AddTransientKeyed<IScreenViewModel,
            // OrderListScreenViewModel>("orderList");
            this.Write(this.ToStringHelper.ToStringWithCulture(screen.CodeName));
            this.Write("\");\r\n");
#line 18 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Console\DependencyInjectionScreensTemplate.tt"
        }
        
        #line default
        #line hidden
        // Closes the method, the class and the namespace. No line break follows the final brace.
        this.Write("        }\r\n    }\r\n}");
        return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
