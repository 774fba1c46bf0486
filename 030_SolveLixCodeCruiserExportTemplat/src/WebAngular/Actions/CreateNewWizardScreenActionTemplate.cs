/*
 * Generates the JavaScript class members for a create-new action that opens a wizard. The main
 * method, named by ScriptObject.Name, builds an options object and hands it to the common wizard
 * service's createNew. That object holds the wizard service, commit-on-close, two open hooks, the
 * context parameters and, when defaults exist, a setContextDefaults callback. The hooks call
 * NameOnAfterOpen and NameOnBeforeOpen, which are emitted right after the main method, so every
 * member shares the Name prefix. A PostExecute refresh and a CanExecute pair follow only when the
 * export data calls for them.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using System.Linq;
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CreateNewWizardScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.CreateNewWizardActionExport> {
		public override string TransformText() {
			this.Write("\t//CreateNew\r\n\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write(" (declaration, contextState) {\r\n        const options = {\r\n            service: this.");
			// The wizard service name goes through WebClientNameHandler.Instance.VariableName,
			// whereas the createNew call further down uses the common wizard service's
			// VariableName unchanged.
			this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(this.ScriptObject.WizardService.VariableName)));
			this.Write(",\r\n            commitOnClose: true,\r\n\t\t\tonAfterOpen: () => {\r\n\t\t\t\tthis.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("OnAfterOpen(contextState);\r\n\t\t\t},\r\n\t\t\tonBeforeOpen: () => {\r\n\t\t\t\tthis.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("OnBeforeOpen(contextState);\r\n\t\t\t},\r\n            contextParameters: { \r\n");
			// Parameters are sorted by Name, as are defaults below, so the generated text has the
			// same order whatever order the collections hold. Each entry becomes name: value,
			// where value is the text GetValue(null) returns.
			foreach (var param in this.ScriptObject.Parameters.OrderBy(p => p.Name)) {
			this.Write("                ");
			this.Write(this.ToStringHelper.ToStringWithCulture(param.Name));
			this.Write(":");
			this.Write(this.ToStringHelper.ToStringWithCulture(param.GetValue(null)));
			this.Write(",\r\n");
			}
			this.Write("            }\r\n\t\t};\r\n");
			// With no defaults, options gets no setContextDefaults property at all, rather than an
			// empty callback.
			if (this.ScriptObject.Defaults.Count > 0) {
			this.Write("        options.setContextDefaults = (model) => {\r\n");
			foreach (var defaultValue in this.ScriptObject.Defaults.OrderBy(d => d.Name)) {
			this.Write("            model.");
			this.Write(this.ToStringHelper.ToStringWithCulture(defaultValue.Name));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(defaultValue.GetValue(null)));
			this.Write(";\r\n");
			}
			this.Write("        };\r\n");
			}
			this.Write("        return this.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CommonWizardService.VariableName));
			this.Write(".createNew(options);\r\n\t}\r\n\r\n\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			// The generated hooks disable all context actions before the wizard opens and restore
			// their default can-execute state after it opens.
			this.Write("OnAfterOpen (contextState) {\t\r\n\t\trestoreDefaultCanExecute(contextState.actions);\r\n\t}\r\n\r\n\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("OnBeforeOpen (contextState) {\t\r\n\t\tdisableAll(contextState.actions);\r\n\t}\r\n");
			// SkipRefresh suppresses PostExecute entirely; otherwise PostExecute refreshes only
			// the owner block, named by OwnerName in double quotes.
			if (!this.ScriptObject.SkipRefresh) {
			this.Write("\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("PostExecute (result, declaration, contextState) {\t\r\n        return contextState.refresh([\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.OwnerName));
			this.Write("\"]);\r\n\t}\r\n");
			}
			// The sorted dependency blocks drive both CanExecute and the CanExecuteDependsOn
			// getter, and neither is emitted when the list is empty. For blocks grid and detail,
			// the check becomes contextState.detail && contextState.detail.activeItem &&
			// contextState.grid && contextState.grid.activeItem, and the getter returns ['detail',
			// 'grid'].
			var dependBlocks = this.ScriptObject.DependsOnBlocks.OrderBy(v => v).ToList();
			if (dependBlocks.Count > 0) {
			this.Write("\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("CanExecute (contextState) {\t\r\n        return ");
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", dependBlocks.Select(b => string.Format("contextState.{0} && contextState.{0}.activeItem", b)))));
			this.Write(";\r\n\t}\r\n\r\n\tget ");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("CanExecuteDependsOn (){\r\n        return  [");
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", dependBlocks.Select(b => "'" + b + "'"))));
			this.Write("];\r\n\t}\r\n");
			}
			return this.GenerationEnvironment.ToString();
		}
	}
}
