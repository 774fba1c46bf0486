using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation
{
    /// <summary>
    ///     Dependencies between Transformation-Snippets
    /// </summary>
    public static class DependencyExtensions
    {
        /// <summary>
        ///     Writes parameter list for Dependencies into the method-signature or method-call
        /// </summary>
        /// <param name="transformation">Called from this <see cref="BaseTransformation"/></param>
        /// <param name="usedServices">Dependent services, normally <see cref="BusinessObject.RequiredServices"/></param>
        /// <param name="constantPart">AdditionalParameters</param>
        /// <param name="printTypes">Print the Type with the arguments</param>
        public static void PrintConstructorDependencyParameters(this BaseTransformation transformation, IReadOnlyCollection<UsedService> usedServices, string constantPart = "",
            bool printTypes = true)
        {
            if (!string.IsNullOrEmpty(constantPart))
            {
                transformation.Write(constantPart);
            }

            // With no services, only the constant part is written and the method stops here.
            if (usedServices.Count == 0)
            {
                return;
            }
            
            // The separator is needed only when both a constant part and at least one service are
            // written; an empty list yields just the constant part, with no trailing comma.
            if (!string.IsNullOrEmpty(constantPart))
            {
                transformation.Write(", ");                
            }

            // Distinct relies on the equality of UsedService, so repeated entries are written once
            // only if that type compares by value. The type is omitted when printTypes is false or
            // Type is null, e.g. "IFoo foo, bar".
            transformation.Write(string.Join(", ", usedServices.Distinct().Select(s => s.Type != null && printTypes ? $"{s.Type} {s.VariableName}" : s.VariableName)));
        }

        /// <summary>
        ///     Writes assignment of constructor parameter to backing property for each Dependency
        /// </summary>
        /// <param name="transformation">Called from this <see cref="BaseTransformation"/></param>
        /// <param name="usedServices">Dependent services, normally <see cref="BusinessObject.RequiredServices"/></param>
        /// <param name="indent">Additional indentation of the hosting code block</param>
        public static void PrintClrConstructorInitDependencies(this BaseTransformation transformation, IReadOnlyCollection<UsedService> usedServices, string indent = "")
        {
            if (usedServices.Count == 0)
            {
                return;
            }

            // Indent is pushed only when non-empty, and must be popped on the same condition below
            // so the indent stack stays balanced.
            if (!string.IsNullOrEmpty(indent))
            {
                transformation.PushIndent(indent);
            }

            // Services marked FromBase are skipped because the base class assigns them; they still
            // appear in the parameter list.
            foreach (var service in usedServices.Where(s => !s.FromBase))
            {
                transformation.WriteLine("{0} = {1};", service.PropertyName, service.VariableName);
            }

            if (!string.IsNullOrEmpty(indent))
            {
                transformation.PopIndent();
            }
        }

        /// <summary>
        ///     Writes property definitions for each Dependency
        /// </summary>
        /// <param name="transformation">Called from this <see cref="BaseTransformation"/></param>
        /// <param name="usedServices">Dependent services, normally <see cref="BusinessObject.RequiredServices"/></param>
        /// <param name="indent">Additional indentation of the hosting code block</param>
        /// <param name="modifiers">Type modifiers, i.e. "public partial "</param>
        /// <param name="setModifier">Type modifiers for the 'set' accessor, i.e. "private "</param>
        public static void PrintClrDependencyProperties(this BaseTransformation transformation, IReadOnlyCollection<UsedService> usedServices, string indent = "", string modifiers = "public ", string setModifier = "private ")
        {
            if (usedServices.Count == 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(indent))
            {
                transformation.PushIndent(indent);
            }

            // Properties are not emitted for FromBase services, matching the assignments in
            // PrintClrConstructorInitDependencies.
            foreach (var service in usedServices.Where(s => !s.FromBase))
            {
                transformation.WriteLine("/// <summary>");
                transformation.WriteLine("/// {0}", "Dependency");
                transformation.WriteLine("/// </summary>");
                // Doubled braces are escapes in the format string, producing e.g. "public IFoo Foo
                // { get; private set; }".
                transformation.WriteLine("{0}{1} {2} {{ get; {3}set; }}", modifiers, service.Type,
                    service.PropertyName, setModifier);
            }

            if (!string.IsNullOrEmpty(indent))
            {
                transformation.PopIndent();
            }
        }

        /// <summary>
        ///     Writes assignment of constructor parameter to property for each Dependency in JavaScript Syntax
        /// </summary>
        /// <param name="transformation">Called from this <see cref="BaseTransformation"/></param>
        /// <param name="usedServices">Dependent services, normally <see cref="BusinessObject.RequiredServices"/></param>
        /// <param name="indent">Additional indentation of the hosting code block</param>
        public static void PrintJavaScriptConstructorInitDependencies(this BaseTransformation transformation, IReadOnlyCollection<UsedService> usedServices, string indent = "")
        {
            if (usedServices.Count == 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(indent))
            {
                transformation.PushIndent(indent);
            }

            // FromBase is not filtered here, so every service is assigned, and the property name
            // always equals the parameter name.
            foreach (var service in usedServices)
            {
                transformation.WriteLine("this.{0} = {0};", service.VariableName);
            }

            if (!string.IsNullOrEmpty(indent))
            {
                transformation.PopIndent();
            }
        }
    }
}
