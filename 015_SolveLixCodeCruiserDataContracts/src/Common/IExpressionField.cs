/*
 * A field used in expressions, exposing its name and its full path.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface IExpressionField
    {
        string Name { get; }
        string FullPath { get; }
    }
}
