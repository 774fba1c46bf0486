/*
 * Registers template packs in a dictionary keyed by the business type that a template transforms.
 * Each overload wraps the template construction in a factory handed to TemplatePack, instead of
 * storing a built template. Every overload calls Dictionary.Add, so registering the same business
 * type twice throws ArgumentException.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    using System;
    using System.Collections.Generic;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

    public static class TemplatesExtensions
    {
        // Adds a template with custom instantiation
        public static void Add<T>(this Dictionary<Type, ITemplatePack> templates, IPlatform platform, Func<BaseTransformation<T>> createTemplate)
            where T : class
        {
            // createTemplate is not invoked here. Only a lambda that calls it is passed to
            // TemplatePack.
            templates.Add(typeof(T), new TemplatePack(platform, () => createTemplate()));
        }

        public static void Add(this Dictionary<Type, ITemplatePack> templates, Type objType, Type templateType, IPlatform platform)
        {
            // The template is built by Activator.CreateInstance, so templateType needs a public
            // parameterless constructor and must implement ITransformationTemplate. Neither
            // requirement is checked at registration; a mismatch surfaces only when the factory
            // runs.
            templates.Add(objType, new TemplatePack(platform, () => (ITransformationTemplate)Activator.CreateInstance(templateType)));
        }

        // Adds a template with default instantiation
        public static void Add<T, TTemplate>(this Dictionary<Type, ITemplatePack> templates, IPlatform platform)
            where T : class
            where TTemplate : BaseTransformation<T>, new()
        {
            // The new() constraint lets the compiler check at registration that TTemplate can be
            // constructed and targets T.
            templates.Add(typeof(T), new TemplatePack(platform, () => new TTemplate()));
        }

        // Adds a template with default instantiation
        public static void Add<T, TCreateTemplate, TAlterTemplate, TDropTemplate>(this Dictionary<Type, ITemplatePack> templates, IPlatform platform)
            where T : class
            where TCreateTemplate : BaseTransformation<T>, new()
            where TAlterTemplate : BaseTransformation<T>, new()
            where TDropTemplate : BaseTransformation<T>, new()
        {
            // Passes the three factories in create, alter, drop order.
            templates.Add(typeof(T), new TemplatePack(platform, () => new TCreateTemplate(), () => new TAlterTemplate(), () => new TDropTemplate()));
        }
    }
}
