/*
 * Writes a partial DependencyInjectionConfig class whose ConfigureWizards method registers every
 * wizard in ScriptObject.Wizards in two groups. The first loop adds one keyed transient
 * IEntityWizard registration per wizard, and the second adds one scoped IWizardInitialization
 * registration per wizard. Both loops walk the same list, so each wizard appears once in each
 * group.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Console
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Wizards;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.WinClient;
    using SolveLix.CodeCruiser.Export.Data.Wizards.WinClient;
    using SolveLix.CodeCruiser.Export.Templates.Transformation;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DependencyInjectionWizardsTemplate : BaseTransformation<DependencyInjectionWizardsExport>
    {

public override string TransformText()
{
    this.PrintUsings("BusinessFramework.Client.Contracts.DataObjects.Interfaces", 
                     "BusinessFramework.Client.Contracts.Wizards", 
                     "Microsoft.Extensions.DependencyInjection", 
                     "{0}.Common.Wizards", 
                     this.Usings.Entities, 
                     this.Usings.EntityKeys, 
                     this.Usings.CustomTypes, 
                     this.Usings.EnumTypes);

            this.Write("\r\nnamespace ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            
            this.Write("\r\n{\r\n    partial class DependencyInjectionConfig\r\n    {\r\n        private static voi" +
                    "d ConfigureWizards(IServicesCollection services)\r\n        {\r\n");
            
 // The wizard's CodeName is used for the implementation's namespace segment, its class name and
 // its key. For example, CodeName "Import" emits Client.Wizards.Import.Import registered under
 // DomainWizards.Names.Import, with type arguments from GetTypeParameters appended to
 // IEntityWizard.
 foreach(Wizard wizard in this.ScriptObject.Wizards) {
            
            this.Write("            services.AddKeyedTransient<IEntityWizard");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(wizard.GetTypeParameters(this.Context.TypesManager)));
            
            this.Write(", Client.Wizards.");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(wizard.CodeName));
            
            this.Write(".");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(wizard.CodeName));
            
            this.Write(">(DomainWizards.Names.");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(wizard.CodeName));
            
            this.Write(");\r\n");
            
 }
            
            // A blank line separates the keyed wizard registrations from the initialization
            // registrations.
            this.Write("\r\n");
            
 // All of these registrations use the same service type, IWizardInitialization, each with a
 // different class from Common.Wizards.Initialization named by InitializationClassName.
 foreach(Wizard wizard in this.ScriptObject.Wizards) {
            
            this.Write("            services.AddScoped<IWizardInitialization, Common.Wizards.Initializati" +
                    "on.");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(wizard.InitializationClassName));
            
            this.Write(">();\r\n");
            
}
            
            // Closes the method, the class and the namespace, and the next line returns the
            // generated text.
            this.Write("        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
