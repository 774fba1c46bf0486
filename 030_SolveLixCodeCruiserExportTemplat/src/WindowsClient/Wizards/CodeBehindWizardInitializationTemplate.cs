/*
 * Builds the C# source of an abstract wizard-initialization class implementing
 * `IWizardInitialization` with the wizard's type parameters. The services used by the wizard's
 * inputs drive both the usings and, when there are any, a constructor that stores each service in
 * a protected property. `SetDefaults` assigns every wizard-default input to the entity. When the
 * wizard has parameters, `GetParameters` fills a new parameters object from the wizard-parameter
 * inputs, and an empty `PostParametersHandling` hook is added. Every emitted member except `Name`
 * is virtual, so subclasses can override them.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards
{
    using System; 
    using System.Linq; 
    using SolveLix.CodeCruiser.Data.Contracts.Export; 
    using SolveLix.CodeCruiser.Data.Contracts.Link; 
    using SolveLix.CodeCruiser.Export.Data.Wizards.WinClient; 
    using SolveLix.DatatypeSystem.Contracts; 
    using SolveLix.CodeCruiser.Export.Data; 
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates; 
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs; 
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindWizardInitializationTemplate : BaseTransformation<CodeBehindExport<WizardInitializationExport>>
    {
        public override string TransformText()
        {
 
	// The services list is computed once and reused for the usings, the constructor parameters,
	// the assignments and the property declarations, so all four stay in the same order.
	var inputs = ScriptObject.Data.Inputs.GetUsedServices();
	// Adds each service's namespace, resolved through `Usings`, alongside the fixed namespace and
	// the context's enum, custom type and entity namespaces.
	PrintUsings(inputs.Select(s => s.GetNamespace(Usings)), 
					"System", 
					"BusinessFramework.Client.Contracts.Wizards",
					Context.Usings.EnumTypes,
					Context.Usings.CustomTypes,
					Context.Usings.Entities);

            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write("\r\n{\r\n    public abstract class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write(" : IWizardInitialization");
            // The type-parameter text is appended directly after the interface name, with nothing
            // written between them.
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.GetTypeParameters(Context.TypesManager, false)));
            this.Write("\r\n    {\r\n\r\n");
 // The constructor and service properties are emitted only when at least one service is used.
 // Otherwise the class has no explicit constructor.
 if(inputs.Length > 0) {
	
            this.Write("        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        p" +
                    "rotected ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(");
            // Each constructor parameter is then copied into the property of the same service, for
            // example "PropertyName = VariableName;".
            this.Write(this.ToStringHelper.ToStringWithCulture(UsageHelper.GetDependenciesParams(inputs)));
            this.Write(")\r\n        {\r\n");
 foreach(var usedService in inputs) { 
            this.Write("            ");
            this.Write(this.ToStringHelper.ToStringWithCulture(usedService.PropertyName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(usedService.VariableName));
            this.Write(";\r\n");
 } 
            this.Write("        }\r\n\r\n");
 foreach(var usedService in inputs) { 
            this.Write("        protected ");
            this.Write(this.ToStringHelper.ToStringWithCulture(usedService.Type));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(usedService.PropertyName));
            this.Write(" { get; set; }\r\n");
 } 
 } 
            this.Write("\r\n        /// <inheritdoc />\r\n        public virtual void SetDefaults(");
            // With parameters, the signature becomes, for example, "SetDefaults(OrderParams
            // parameters, Order entity)". Without them it is "SetDefaults(Order entity)".
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.HasParameters ? $"{ScriptObject.Data.Wizard.ParametersCodeName} parameters, " : string.Empty));
            this.Write(this.ToStringHelper.ToStringWithCulture(((ICodeObject)ScriptObject.Data.Wizard.Model).CodeName));
            this.Write(" entity)\r\n        {\r\n");
			// Each wizard-default input becomes an assignment such as "entity.Name = value;",
			// where the right-hand side is the input's `GetValue` text inserted as is.
			foreach(InputDeclaration input in ScriptObject.Data.Inputs.Get(LinkType.WizardDefault)) {
            this.Write("            entity.");
            this.Write(this.ToStringHelper.ToStringWithCulture(input.Name));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(input.GetValue()));
            this.Write(";\r\n");
			}
            this.Write("        }\r\n");
			// `GetParameters` and `PostParametersHandling` exist only for wizards with parameters,
			// matching the optional `parameters` argument of `SetDefaults`.
			if(ScriptObject.Data.Wizard.HasParameters) { 
            this.Write("\r\n        /// <inheritdoc />\r\n        public virtual ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.ParametersCodeName));
            this.Write(" GetParameters()\r\n        {\r\n            var result = new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.ParametersCodeName));
            this.Write("();\r\n\r\n");
			// Wizard-parameter inputs fill the new parameters object in the same "name = value"
			// form used for defaults.
			foreach(InputDeclaration input in ScriptObject.Data.Inputs.Get(LinkType.WizardParameter)) {
            this.Write("            result.");
            this.Write(this.ToStringHelper.ToStringWithCulture(input.Name));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(input.GetValue()));
            this.Write(";\r\n");
			}
            this.Write("            return result;\r\n        }\r\n\r\n        /// <inheritdoc />\r\n        publ" +
                    "ic virtual void PostParametersHandling(");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.ParametersCodeName));
            this.Write(" parameters, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((ICodeObject)ScriptObject.Data.Wizard.Model).CodeName));
            this.Write(" entity)\r\n        {\r\n        }\r\n");
			}
            // `Name` returns the constant in `DomainWizards.Names` whose identifier is the
            // wizard's code name.
            this.Write("        public string Name\r\n        {\r\n            get { return DomainWizards.Nam" +
                    "es.");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.CodeName));
            this.Write("; }\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
