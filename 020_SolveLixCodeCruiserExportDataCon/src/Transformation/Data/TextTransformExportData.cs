/*
 * Produces export text by looking up the template pack for the runtime subclass and platform,
 * creating a template whose script object is this instance, and returning its TransformText
 * result.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data
{
    public abstract class TextTransformExportData : TextExportData
    {
        protected sealed override string GetText(ITransformationContext context, IPlatform platform)
        {
            var implementorType = GetType();
            var templatePack = context.Templates.GetTemplatePack(implementorType, platform);
            return templatePack.CreateTemplate(this, context).TransformText();
        }
    }
}
