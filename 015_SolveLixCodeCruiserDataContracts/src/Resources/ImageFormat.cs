namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    /// <summary>
    /// Values equal the icon size in pixels; Unknown is zero.
    /// </summary>
    public enum ImageFormat
    {
        Image16 = 16,

        Image24 = 24,

        Image32 = 32,

        Image48 = 48,

        Unknown = 0,

        /// <summary>
        /// The image kept at its own size.
        /// </summary>
        Native = 1
    }
}
