/*
 * Generates a JavaScript action method that runs a named method on a custom client service. Each
 * parameter is first declared as a local var. The call is then made either directly or after a
 * translated confirmation dialog, passing the Action-kind parameter list from GetParameters. The
 * result is returned without refreshing any block.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using SolveLix.CodeCruiser.Data.Actions;
    using SolveLix.CodeCruiser.Data.Actions.Implementations;
    using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
    using System.Linq;
    
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CustomClientScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.Service.Concrete.CustomClientActionExport> {
		public override string TransformText() {
			this.Write("\r\n    ");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Name));
			this.Write(" (declaration, contextState){\r\n");
			// Parameters are sorted by Name so the var declarations come out in a stable order;
			// each initial value is the text GetValue(null) yields.
			foreach (var param in this.ScriptObject.Parameters.OrderBy(p => p.Name)) {
			this.Write("    \r\n        var ");
			this.Write(this.ToStringHelper.ToStringWithCulture(param.Name));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(param.GetValue(null)));
			this.Write(";\r\n");
			}
			if (this.ScriptObject.HasConfirmation) {
			this.Write("        var confirmationMessage = this.$translate.instant(\"");
			// The confirmation text is looked up through $translate.instant, using the key or
			// format that GetConfirmationMessageFormat returns for the current Context.
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetConfirmationMessageFormat(this.Context)));
			this.Write("\");\r\n");
			// Placeholder substitution is emitted only when the implementation reports
			// placeholders, filling them with the Message-kind parameter list; otherwise the
			// translated text is shown as is.
			if (this.ScriptObject.Data.Implementation.IsConfirmMessageHasPlaceHolders()) {
			this.Write("        confirmationMessage = this.stringFormat.format(confirmationMessage, [");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Message)));
			this.Write("])\r\n");
			}
			// Returning the promise chain lets the caller receive the custom method's result. The
			// method is called only once the confirmation promise resolves.
			this.Write("        return this.messageBoxService.showConfirmation(declaration.title, confirmationMessage).then(() => {\r\n            return this.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomService.VariableName));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomActionName));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Action)));
			this.Write(");\r\n        });\r\n");
			} else {
			this.Write("        return this.");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomService.VariableName));
			this.Write(".");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CustomActionName));
			this.Write("(");
			this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Action)));
			this.Write(");\r\n");
			}
			this.Write("\r\n        \r\n    }\r\n\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
