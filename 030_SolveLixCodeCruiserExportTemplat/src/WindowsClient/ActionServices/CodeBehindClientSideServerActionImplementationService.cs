namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.ActionServices
{
    using System.Linq;
	using System.CodeDom.Compiler;
	using System.Reflection;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
	using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;
	using @SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
	using @SolveLix.CodeCruiser.Data.Actions.Implementations;
	using global::SolveLix.CodeCruiser.Data.Contracts.Export;

	/// <summary>
	/// Class to produce the template output
	/// </summary>	
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CodeBehindClientSideServerActionImplementationService : BaseTransformation<CodeBehindExport<ServerActionImplementationServiceExport>> //-- DO NOT CHANGE BaseTransformation GENERIC TYPE !
    {
		/// <summary>
        /// Create the template output
        /// </summary>
		public override string TransformText()
		{						
			#line 15 "CodeBehindClientSideServerActionImplementationService.cs"
var impl = ScriptObject.Data; 
            
            #line default
            #line hidden
            
            #line 16 "CodeBehindClientSideServerActionImplementationService.cs"
 var usedServices = impl.GetUsedServices(Context).OrderBy(s=> s.VariableName).ToArray(); 
            
            
            #line 18 "CodeBehindClientSideServerActionImplementationService.cs"
 PrintUsings("System", "System.IO", "System.Collections.Generic", "System.Net.Http", "BusinessFramework.Client.Contracts.Connection", "BusinessFramework.Client.Contracts.Files", "BusinessFramework.Contracts.Actions", "BusinessFramework.Contracts.Reporting", "{0}.Contracts", "{0}.Client.ServerServices.Properties", Usings.ServerGlobalContextInterfaces, Usings.ClientGlobalContextInterfaces, Usings.ServerActionServiceInterfaces); 
            
            #line default
            #line hidden
            this.Write("\r\nnamespace ");
            
            #line 20 "CodeBehindClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n");
            
            #line 22 "CodeBehindClientSideServerActionImplementationService.cs"
 this.PrintSummaryComment("Code behind" + impl.Data.Description, "    "); 
            
            #line default
            #line hidden
            this.Write("    public abstract class ");
            
            #line 23 "CodeBehindClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(" : ");
            
            #line 23 "CodeBehindClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(impl.Data.InterfaceCodeName));
            
            #line default
            #line hidden
            this.Write("\r\n    {    \r\n");
            
            #line 25 "CodeBehindClientSideServerActionImplementationService.cs"
 this.PrintSummaryComment("Ctor", "        "); 
            
            #line default
            #line hidden
            this.Write("        protected ");
            
            #line 26 "CodeBehindClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 26 "CodeBehindClientSideServerActionImplementationService.cs"
this.PrintConstructorDependencyParameters(usedServices, "IControllerClientFactory clientFactory", true);
            
            #line default
            #line hidden
            this.Write(")\r\n        {\r\n            ControllerClient = clientFactory.Create(\"");
            
            #line 28 "CodeBehindClientSideServerActionImplementationService.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(impl.Data.RouteName));
            
            #line default
            #line hidden
            this.Write("\");\r\n");
            
            #line 29 "CodeBehindClientSideServerActionImplementationService.cs"
this.PrintClrConstructorInitDependencies(usedServices, "            ");
            
            #line default
            #line hidden
            this.Write("        }\r\n\r\n        /// <summary>\r\n        ///  Server controller client\r\n      " +
                    "  /// </summary>\r\n        protected IControllerClient ControllerClient { get; pri" +
                    "vate set; }\r\n");
            
            #line 36 "CodeBehindClientSideServerActionImplementationService.cs"
this.PrintClrDependencyProperties(usedServices, "        ", "protected ", "private ");
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 37 "CodeBehindClientSideServerActionImplementationService.cs"
this.PushIndent("        ");
foreach (var curr in impl.GetMethods(Context.TypesManager, false)) 
{ 
	this.PrintMethodSignature(curr.Signature, TypesManager, "public virtual");
	WriteLine(Context.Transform(curr.ToCodeBehind(), this.Platform));
}this.PopIndent();
            
            #line default
            #line hidden
            this.Write("    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
