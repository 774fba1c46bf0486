/*
 * Pairs a platform with factory delegates for create, alter and drop templates. Each request calls
 * the matching factory for a fresh template. It fills in the object to render, the context and the
 * stored platform before returning the template, so no template instance is shared between calls.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    public class TemplatePack : ITemplatePack
    {
        private readonly IPlatform _platform;
        private readonly Func<ITransformationTemplate> _createTemplate;
        private readonly Func<ITransformationTemplate> _alterTemplate;
        private readonly Func<ITransformationTemplate> _dropTemplate;

        /// <summary>
        /// Only the create factory is given; AlterTemplate and DropTemplate on such a pack invoke a
        /// null delegate and throw NullReferenceException.
        /// </summary>
        public TemplatePack(IPlatform platform, Func<ITransformationTemplate> createTemplate)
            : this(platform, createTemplate, null, null) { }

        public TemplatePack(IPlatform platform, Func<ITransformationTemplate> createTemplate, Func<ITransformationTemplate> alterTemplate, Func<ITransformationTemplate> dropTemplate)
        {
            _platform = platform;
            _createTemplate = createTemplate;
            _alterTemplate = alterTemplate;
            _dropTemplate = dropTemplate;
        }

        public ITransformationTemplate CreateTemplate(object obj, ITransformationContext context) => GetTransformation(obj, context, _createTemplate);

        public ITransformationTemplate AlterTemplate(object obj, ITransformationContext context) => GetTransformation(obj, context, _alterTemplate);

        public ITransformationTemplate DropTemplate(object obj, ITransformationContext context) => GetTransformation(obj, context, _dropTemplate);

        /// <summary>
        /// The interface versions return the same templates typed as ITransformation.
        /// </summary>
        ITransformation ITemplatePack.CreateTemplate(object obj, ITransformationContext context) => CreateTemplate(obj, context);

        ITransformation ITemplatePack.AlterTemplate(object obj, ITransformationContext context) => AlterTemplate(obj, context);

        ITransformation ITemplatePack.DropTemplate(object obj, ITransformationContext context) => DropTemplate(obj, context);

        /// <summary>
        /// ScriptObject is set through the ITransformationTemplate interface, which for
        /// BaseTransformation&lt;T&gt; casts it to T.
        /// </summary>
        private ITransformationTemplate GetTransformation(object obj, ITransformationContext context, Func<ITransformationTemplate> createMethod)
        {
            var template = createMethod.Invoke();
            template.ScriptObject = obj;
            template.Context = context;
            template.Platform = _platform;
            return template;
        }
    }
}
