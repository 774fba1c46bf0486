/*
 * A target platform known by its PlatformType; the generic form adds Type, which is covariant
 * through out.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    [AsResolveFactoryParameter]
    public interface IPlatform
    {
        PlatformTypes PlatformType { get; }
    }


    public interface IPlatform<out TType> : IPlatform
    {
        TType Type { get; }
    }
}
