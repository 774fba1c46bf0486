/*
 * Base for business objects that render themselves through a template pack looked up by T and the
 * platform. TransformToCreateScript checks CanDoCreateScript, fetches the create template and
 * returns its text. Export then saves that text to a stream through ExportHelper.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using System;
using System.IO;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base {
    [Serializable]
    public abstract class TransformationBusinessObject<T> : NotifyBusinessObject where T : class {
        protected TransformationBusinessObject() {
        }

        protected TransformationBusinessObject(TransformationBusinessObject<T> origin) : base(origin) {
        }

        protected ITransformation GetCreateTemplate(ITransformationContext context, IPlatform platform) {
            var templatePack = context.Templates.GetTemplatePack<T>(platform);
            if(templatePack == null) {
                throw new Exception("Unable to locate template pack for type: " + typeof(T));
            }

            // If the runtime type is not a T, this as T passes null to the template.
            return templatePack.CreateTemplate(this as T, context);
        }

        /// <summary>
        /// Subclasses override this to block generation, and returning false makes
        /// TransformToCreateScript throw.
        /// </summary>
        protected virtual bool CanDoCreateScript() {
            return true;
        }

        public string TransformToCreateScript(ITransformationContext context, IPlatform platform) {
            if(!CanDoCreateScript()) {
                throw new Exception("Can't transform");
            }

            return GetCreateTemplate(context, platform).TransformText();
        }

        public override void Export(Stream stream, ITransformationContext context, IPlatform platform) {
            var gentext = TransformToCreateScript(context, platform);
            ExportHelper.SaveGeneratedText(stream, gentext);
        }

        public override void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform) {
            // sqlPlatform is ignored, so the output depends only on platform.
            Export(stream, context, platform);
        }
    }
}
