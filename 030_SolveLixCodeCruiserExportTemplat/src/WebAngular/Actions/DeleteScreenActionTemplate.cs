/*
 * Generates the JavaScript members for a delete action: the action method, a PostExecute that
 * refreshes the owner block, and a CanExecute plus CanExecuteDependsOn pair. The action builds a
 * keys array from the export's keys. It passes that array, with the entity's API name, to the
 * domain management service's delete.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using System.Linq;
    
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class DeleteScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.DeleteActionExport> {
		public override string TransformText() {
			this.Write("    //Delete\r\n    ");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write(" (declaration, contextState) {\r\n\r\n");
			// A single key is sent as a bare value, as in [value]. Otherwise all keys become one
			// object of name: value pairs, so keys Id and Version give [{ Id: ..., Version: ...
			// }].
			if(this.ScriptObject.Keys.Count == 1) {
			this.Write("       var keys = [");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Keys.First().GetValue(null)));
			this.Write("];\r\n");
			} else {
			this.Write("       var keys = [{ ");
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Keys.Select(c => $"{c.Name}: {c.GetValue(null)}"))));
			this.Write(" }];\r\n");
			}
			// The dependency blocks are sorted once here but used only by CanExecute and
			// CanExecuteDependsOn further down.
			var dependBlocks = this.ScriptObject.DependsOnBlocks.OrderBy(v => v).ToList();
			this.Write("       \r\n       return this.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.DomainManagementService.VariableName));
			this.Write(".delete('");
			// The API name is the entity class name with Api appended, so Order becomes
			// 'OrderApi'.
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.EntityClassName));
			this.Write("Api', keys);\r\n    }\r\n    ");
			// Unlike in the wizard template, PostExecute, CanExecute and CanExecuteDependsOn are
			// emitted unconditionally here, with no SkipRefresh or dependency-count check.
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("PostExecute (result, declaration, contextState) {    \r\n        return con" +
					"textState.refresh([\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.OwnerName));
			this.Write("\"]);\r\n    }\r\n\r\n    ");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("CanExecute (contextState) {    \r\n       return ");
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", dependBlocks.Select(b => string.Format("contextState.{0} && contextState.{0}.activeItem", b)))));
			this.Write(";\r\n    }\r\n    \t\r\n\tget ");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write("CanExecuteDependsOn () {\r\n\t return [");
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", dependBlocks.Select(b => "'" + b + "'"))));
			this.Write("];\r\n\t}");
			return this.GenerationEnvironment.ToString();
		}
	}
}
