namespace SolveLix.CodeCruiser.ViewModels.Contracts.Resources
{
    /// <summary>
    /// Binds a stored value to an image key and a display name for image pickers.
    /// </summary>
    public interface IImageValuePair
    {
        /// <summary>
        /// The internal image's value.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// The unique image key.
        /// </summary>
        string Image { get; }

        /// <summary>
        /// Gets the full image name.
        /// </summary>
        string DisplayName { get; }
    }
}
