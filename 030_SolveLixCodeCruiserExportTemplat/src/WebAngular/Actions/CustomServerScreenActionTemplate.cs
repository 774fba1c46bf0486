/*
 * Generates a JavaScript action method that calls a named method on a custom service and then
 * refreshes the owning block. Its shape matches the client-side variant: sorted parameter vars, an
 * optional translated confirmation with placeholder formatting, then the call with the Action-kind
 * parameters. Both branches chain a then that refreshes the owner and passes the result through,
 * so callers still get the service's value.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using SolveLix.CodeCruiser.Data.Actions.Implementations;
    using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
    using System.Linq;
    
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CustomServerScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.Service.Concrete.CustomServerActionExport> {
		public override string TransformText() {
			this.Write("\r\n\t");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write(" (declaration, contextState){\r\n");
			// Parameter vars are sorted by Name for stable output, and each is set to the text of
			// GetValue(null).
			foreach (var param in this.ScriptObject.Parameters.OrderBy(p => p.Name)) {
			this.Write("\t\r\n\t\tvar ");
			this.Write(this.ToStringHelper.ToStringWithCulture(param.Name));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(param.GetValue(null)));
			this.Write(";\r\n");
			}
			if (this.ScriptObject.HasConfirmation) {
			this.Write("\t\tvar confirmationMessage = this.$translate.instant(\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetConfirmationMessageFormat(this.Context)));
			this.Write("\");\r\n");
			// Formatting is added only when the implementation reports placeholders, using the
			// Message-kind parameters.
			if (this.ScriptObject.Data.Implementation.IsConfirmMessageHasPlaceHolders()) {
			this.Write("\t\tconfirmationMessage = this.stringFormat.format(confirmationMessage, [");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Message)));
			this.Write("])\r\n");
			}
			// The service call sits inside the confirmation's then, so nothing is called or
			// refreshed unless the dialog promise resolves.
			this.Write("\t\treturn this.messageBoxService.showConfirmation(declaration.title, confirmationMessage).then(() => {\r\n\t\t\treturn this.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomService.VariableName));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomActionName));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Action)));
			this.Write(").then(result => {\r\n\t\t\t\tcontextState.refresh([ ");
			// The refresh list holds only the single-quoted Owner.CodeName; for CodeName orders it
			// reads contextState.refresh([ 'orders' ]). This template uses the owner's CodeName
			// rather than the OwnerName property the other action templates use.
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", new string[] {"'" + this.ScriptObject.Owner.CodeName + "'"})));
			this.Write(" ]);\r\n\t\t\t\treturn result;\r\n\t\t\t});\r\n\t\t});\r\n");
			} else {
			this.Write("\t\treturn this.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomService.VariableName));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomActionName));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Action)));
			this.Write(").then(result => {\r\n\t\t\tcontextState.refresh([ ");
			this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", new string[] {"'" + this.ScriptObject.Owner.CodeName + "'"})));
			this.Write(" ]);\r\n\t\t\treturn result;\r\n\t\t});\r\n");
			}
			// The closing brace is written without a trailing line break.
			this.Write("\t}");
			return this.GenerationEnvironment.ToString();
		}
	}
}
