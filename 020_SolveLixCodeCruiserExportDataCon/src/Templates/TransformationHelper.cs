/*
 * Scans an assembly for concrete ITransformationTemplate classes and maps each one to the business
 * type T named by its BaseTransformation<T> ancestor. The result is a type-to-pack dictionary for
 * one platform. When two templates target the same type, RegisterTemplate keeps one of them and
 * traces a warning naming the winner and the loser. The winner is chosen by rank from
 * ExportTemplateSourcePriorities, then by assembly full name, then by type full name.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

    public static class TransformationHelper
    {
        public static IReadOnlyDictionary<Type, ITemplatePack> GetTemplates(Assembly assembly, IPlatform platform)
        {
            var templates = new Dictionary<Type, ITemplatePack>();
            // Records which template type currently owns each business type, so a later duplicate
            // can be ranked against it.
            var winnerTemplateTypes = new Dictionary<Type, Type>();
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException rtl)
            {
                // When some types fail to load, the scan continues with those that did load,
                // skipping the null entries.
                types = rtl.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types)
            {
                if (typeof(ITransformationTemplate).IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract)
                {
                    var baseType = type.BaseType;
                    // Walks up the base chain until it reaches a closed BaseTransformation<T>. Its
                    // T is the business type the template serves.
                    while (baseType != null && (!baseType.IsGenericType || baseType.GetGenericTypeDefinition() != typeof(BaseTransformation<>)))
                    {
                        baseType = baseType.BaseType;
                    }
                    if (baseType == null)
                    {
                        // Any concrete ITransformationTemplate outside BaseTransformation<> aborts
                        // the whole scan.
                        throw new Exception("Template doesn't inherit from BaseTransformation<>");
                    }

                    // T is the only generic argument of BaseTransformation<>, so index 0 always
                    // exists here.
                    var templateForType = baseType.GetGenericArguments()[0];
                    RegisterTemplate(templates, winnerTemplateTypes, templateForType, type, platform);
                }
            }

            return templates;
        }

        private static void RegisterTemplate(
            Dictionary<Type, ITemplatePack> templates,
            Dictionary<Type, Type> winnerTemplateTypes,
            Type objType,
            Type templateType,
            IPlatform platform)
        {
            // The first template found for a business type is registered without comparison.
            if (!templates.TryGetValue(objType, out var existingPack))
            {
                templates.Add(objType, templateType, platform);
                winnerTemplateTypes[objType] = templateType;
                return;
            }

            var existingType = winnerTemplateTypes[objType];
            var existingRank = ExportTemplateSourcePriorities.ImplementingTypePriority(existingType);
            var newRank = ExportTemplateSourcePriorities.ImplementingTypePriority(templateType);
            // The replacement builds a fresh pack through Activator.CreateInstance, just as the
            // first registration does.
            if (ShouldReplaceTemplateRegistration(existingType, existingRank, templateType, newRank))
            {
                Trace.TraceWarning(
                    "[TransformationHelper] Assembly '{3}': duplicate template for business type '{0}': preferring '{1}' over '{2}'.",
                    objType.FullName,
                    templateType.FullName,
                    existingType.FullName,
                    templateType.Assembly.GetName().Name);
                templates[objType] = new TemplatePack(platform, () => (ITransformationTemplate)Activator.CreateInstance(templateType));
                winnerTemplateTypes[objType] = templateType;
            }
            else
            {
                Trace.TraceWarning(
                    "[TransformationHelper] Assembly '{3}': duplicate template for business type '{0}': keeping '{1}', ignoring '{2}'.",
                    objType.FullName,
                    existingType.FullName,
                    templateType.FullName,
                    templateType.Assembly.GetName().Name);
            }
        }

        /// <summary>
        /// A lower rank wins; for example, new rank 1 replaces existing rank 2. On equal ranks, the
        /// lower ordinal assembly full name wins, then the lower type full name. Because this is a
        /// total order, the same winner results whatever order GetTypes returns. Fully equal names
        /// keep the existing template.
        /// </summary>
        private static bool ShouldReplaceTemplateRegistration(Type existingType, int existingRank, Type newType, int newRank)
        {
            if (newRank < existingRank)
                return true;
            if (newRank > existingRank)
                return false;

            // A null assembly full name is compared as an empty string.
            var ea = existingType.Assembly.FullName ?? string.Empty;
            var nasm = newType.Assembly.FullName ?? string.Empty;
            var c = string.Compare(nasm, ea, StringComparison.Ordinal);
            if (c != 0)
                return c < 0;

            return string.Compare(newType.FullName, existingType.FullName, StringComparison.Ordinal) < 0;
        }
    }
}
