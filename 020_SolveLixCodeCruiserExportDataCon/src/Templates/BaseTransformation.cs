/*
 * Base classes for text templates: the non-generic part holds the context and platform, and the
 * generic part holds the typed object being rendered. TemplatePack fills all three before a
 * template is used. The usings helpers merge namespace lists and write them out through the
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Common.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    public abstract class BaseTransformation : TransformationBase
    {
        /// <summary>
        /// Property will by write into a <see cref="ITemplatePack"/> implementor.
        /// </summary>
        public ITransformationContext Context { get; set; }

        /// <summary>
        /// Property will by write into a <see cref="ITemplatePack"/> implementor.
        /// </summary>
        public IPlatform Platform { get; set; }
    }

    public abstract class BaseTransformation<T> : BaseTransformation, ITransformationTemplate
    {
        /// <summary>
        /// Property will by write into a <see cref="ITemplatePack"/> implementor.
        /// </summary>
        public T ScriptObject { get; set; }

        object ITransformationTemplate.ScriptObject
        {
            get { return ScriptObject; }
            // Setting through the interface casts to T, so an object of another type throws
            // InvalidCastException.
            set { ScriptObject = (T) value; }
        }

        public override string TransformText() => null;

        /// <summary>
        /// Both shortcuts read Context, so they work only after Context has been set.
        /// </summary>
        protected IExportDataTypeManager TypesManager => Context.TypesManager;

        protected ICommonUsings Usings => Context.Usings;

        /// <summary>
        /// Union keeps the collection's items first and drops duplicates, so {System} merged with
        /// {System, System.Linq} gives {System, System.Linq}; a null collection leaves the list as
        /// passed.
        /// </summary>
        protected void PrintUsings(IEnumerable<string> usingCollection, params string[] usings)
        {
            if (usingCollection != null)
            {
                usings = usingCollection.Union(usings).ToArray();
            }
            PrintUsings(usings);
        }

        /// <summary>
        /// When the script object is an IDependencyInjectionObject, the namespaces of its used
        /// services are added; the context then formats the list, and the result is written as one
        /// line.
        /// </summary>
        protected void PrintUsings(params string[] usings)
        {
            var dependencyInjectionObject = ScriptObject as IExportDataTypeConsumer;
            var ucScript = ScriptObject as IDependencyInjectionObject;
            if (ucScript != null)
            {
                var services = ucScript.GetUsedServices(Context);
                usings = usings.Union(services.Select(s => s.GetNamespace(Usings))).Distinct().ToArray();
            }
            WriteLine(Context.PrintUsings(dependencyInjectionObject, usings));
        }
    }
}
