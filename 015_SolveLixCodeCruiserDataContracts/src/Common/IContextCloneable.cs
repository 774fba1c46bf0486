using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    /// <summary>
    /// Clone that takes a context; covariant in T, so a derived clone can be used wherever a base
    /// clone is expected.
    /// </summary>
    public interface IContextCloneable<out T>
    {
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        T Clone(ICloneContext context);
    }
}
