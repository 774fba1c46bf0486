/*
 * Builds C# source text for the partial class DomainActions.Object. It has one static class per
 * object export that owns CUD actions, and each of those holds one ObjectDomainAction field per
 * action. Each field is built from the action code name, the matching DomainActionKeys.Object
 * constant (the names emitted by CSharpDomainObjectActionKeysTemplate), the display name as a
 * verbatim string and the system flag. Class and field names pass through the two resolve helpers
 * so that no member shares its enclosing type's name.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Metadata {
    using System.Linq;
    using Export.Data.Contracts.Templates;
    using Export.Data.Metadata;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CSharpDomainObjectActionsTemplate : BaseTransformation<CSharpMetadataObjectActionsExport> {
        
        public override string TransformText() {
            this.PrintUsings("BusinessFramework.Contracts.Metadata");
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     Domain actions\' keys\r\n    /// </summary>\r\n    p" +
                    "ublic abstract partial class DomainActions\r\n    {\r\n        public static clas" +
                    "s Object\r\n        {\r\n");
 // The Where filter skips exports with no actions, so no empty static class is written.
 foreach(var actionContainer in ScriptObject.ObjectExports.Where(o=>o.CUDActions.Count != 0).OrderBy(d=>d.CodeName)) {
                // Example: an export named "Object" becomes class "ObjectValue", because in C# a
                // member may not share the name of its enclosing type, here the class Object.
                var containerMemberName = ResolveObjectMemberName(actionContainer.CodeName); 
            this.Write("            public static class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(containerMemberName));
            this.Write("\r\n            {\r\n");
 foreach(var action in actionContainer.CUDActions.OrderBy(a => a.CodeName)) {
                    // The check is against the resolved container name. For a container "Order",
                    // an action "Order" becomes "OrderValue", while for container "ObjectValue" an
                    // action "Object" stays as it is.
                    var memberName = ResolveActionMemberName(action.CodeName, containerMemberName); 
            this.Write("                public static readonly ObjectDomainAction ");
            this.Write(this.ToStringHelper.ToStringWithCulture(memberName));
            this.Write(" = new ObjectDomainAction(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.CodeName));
            this.Write("\", DomainActionKeys.Object.");
            this.Write(this.ToStringHelper.ToStringWithCulture(action.MetadataKeyCodeName));
            // The display name is passed through StringHelper.ToVerbatium before it is placed
            // inside the @"..." literal.
            this.Write(", @\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.Data.Contracts.Utils.StringHelper.ToVerbatium(action.DisplayName)));
            this.Write("\", ");
            // bool.ToString gives "True" or "False"; ToLower turns it into the C# literal true or
            // false.
            this.Write(this.ToStringHelper.ToStringWithCulture(action.IsSystem.ToString().ToLower()));
            this.Write(");\r\n");
 } 
            this.Write("            }\r\n\r\n");
 } 
            this.Write("        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Appends "Value" only for the code names "Object" and "TimeZone"; every other name is
        /// returned unchanged.
        /// </summary>
        private static string ResolveObjectMemberName(string codeName)
        {
            return string.Equals(codeName, "Object") || string.Equals(codeName, "TimeZone") ? codeName + "Value" : codeName;
        }

        /// <summary>
        /// Appends "Value" when the action name equals its container's name, using an ordinal
        /// comparison.
        /// </summary>
        private static string ResolveActionMemberName(string actionCodeName, string containerCodeName)
        {
            return string.Equals(actionCodeName, containerCodeName) ? actionCodeName + "Value" : actionCodeName;
        }
    }
}
