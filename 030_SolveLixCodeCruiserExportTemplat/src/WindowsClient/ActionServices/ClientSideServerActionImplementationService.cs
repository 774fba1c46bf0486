namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.ActionServices
{
    using System.Linq;
	using System.CodeDom.Compiler;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;
	using global::SolveLix.CodeCruiser.Export.Data.ActionImplementations;
	using global::SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
	using global::SolveLix.CodeCruiser.Data.Actions.Implementations;
	using global::SolveLix.CodeCruiser.Data.Contracts.Export;

	/// <summary>
	/// Class to produce the template output
	/// </summary>	
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ClientSideServerActionImplementationService : BaseTransformation<ClientSideServerActionImplementationServiceExport> //-- DO NOT CHANGE BaseTransformation GENERIC TYPE !
    {
		/// <summary>
        /// Create the template output
        /// </summary>
		public override string TransformText()
		{            
			#line 13 "ClientSideServerActionImplementationService.cs"
 var allServices = ScriptObject.GetUsedServices(Context).OrderBy(s=> s.VariableName).ToArray(); 
            
            
            #line 15 "ClientSideServerActionImplementationService.cs"
 PrintUsings("BusinessFramework.Client.Contracts.Connection"); 
            
            #line default
            #line hidden
            this.Write("\r\nnamespace ");
            
            #line 17 "ClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n");
            
            #line 19 "ClientSideServerActionImplementationService.cs"
 this.PrintSummaryComment(ScriptObject.Data.Description, "    "); 
            
            #line default
            #line hidden
            this.Write("    public sealed class ");
            
            #line 20 "ClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(" : CodeBehind.CodeBehind");
            
            #line 20 "ClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("\r\n    {    \r\n");
            
            #line 22 "ClientSideServerActionImplementationService.cs"
 this.PrintSummaryComment("Ctor",  "        "); 
            
            #line default
            #line hidden
            this.Write("        public ");
            
            #line 23 "ClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("(\r\n            //--  custom dependencies\r\n            //-- /custom dependencies\r\n    " +
                    "        ");
            
            #line 26 "ClientSideServerActionImplementationService.cs"
this.PrintConstructorDependencyParameters(allServices, "IControllerClientFactory clientFactory", true);
            
            #line default
            #line hidden
            this.Write(")\r\n            : base(");
            
            #line 27 "ClientSideServerActionImplementationService.cs"
this.PrintConstructorDependencyParameters(allServices, "clientFactory", false);
            
            #line default
            #line hidden
            this.Write(")\r\n        {\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
