/*
 * Transformation for ImagePngResourceFile data that ignores its input.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation
{
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Images;

    /// <summary>
    ///     Skeleton
    /// </summary>
    public sealed class CreateResourceFile : BaseTransformation<ImagePngResourceFile>
    {

        public override string TransformText()
        {
            // The output is the constant "link"; no ScriptObject or Context data reaches it.
            return "link";
        }

    }
}
