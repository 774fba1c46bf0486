/*
 * Writes a sealed screen view model class that only passes its dependencies to the abstract
 * CodeBehind base generated for the same screen. For ClassName "OrderScreen", the base is written
 * as CodeBehind.CodeBehindOrderScreen. Usings come from the services in ScriptObject.Data plus the
 * entity namespaces.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens
{
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ScreenViewModelTemplate : BaseTransformation<ScreenViewModelExport>
    {

public override string TransformText()
{
    this.PrintUsings(
        this.ScriptObject.Data.UsedServices.Select(s => s.GetNamespace(this.Usings)),
        this.Context.Usings.Entities,
        "{0}.Client.Services.Contracts.DomainModel"
        );

            this.Write("\r\nnamespace ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            
            this.Write("\r\n{\r\n    public sealed class ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            
            this.Write(" : CodeBehind.CodeBehind");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            
            this.Write("\r\n    {\r\n        public ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            
            // Two marker comments, one for custom dependencies and one closing it, are emitted
            // empty just before the generated parameters.
            this.Write("(\r\n        //--  custom dependencies\r\n        //-- /custom dependencies\r\n   " +
                    "     ");
            
            // With true, the call emits the parameter declarations. With false at the base call,
            // it emits the matching argument names, both taken from the same Data so their order
            // agrees.
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.GetDependenciesParams(true)));
            
            this.Write(")\r\n            :base(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.GetDependenciesParams(false)));
            
            this.Write(")\r\n        {\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
