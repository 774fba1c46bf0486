/*
 * A transformation that also carries the script object, context and platform, each settable before
 * it runs.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    public interface ITransformationTemplate : ITransformation
    {
        object ScriptObject { get; set; }
        ITransformationContext Context { get; set; }
        IPlatform Platform { get; set; }
    }
}
