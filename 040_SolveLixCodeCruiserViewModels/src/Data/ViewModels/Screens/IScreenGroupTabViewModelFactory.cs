namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    /// <summary>
    /// IScreenGroupTabViewModelFactory
    /// </summary>
    public interface IScreenGroupTabViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        ScreensScreenGroupTabViewModel Create(ScreenGroupViewModel parent);
    }
}
