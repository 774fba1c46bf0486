namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    /// <summary>
    /// Clone without a clone context; covariant so a derived clone can be used as a base clone.
    /// </summary>
    public interface ICloneable<out T>
    {
        /// <summary>
        /// Clones this instance. Ignoring specific context options.
        /// </summary>
        /// <returns></returns>
        T Clone();
    }
}
