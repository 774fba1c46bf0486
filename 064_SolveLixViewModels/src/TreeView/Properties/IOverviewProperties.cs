namespace SolveLix.ViewModels.TreeView.Properties
{
    /// <summary>
    /// Data for the collapsed overview button of an item; ViewModel may be null.
    /// </summary>
    public interface IOverviewProperties
    {
        /// <summary>
        /// Gets the icon name for the button.
        /// </summary>
        string IconName { get; }

        /// <summary>
        /// Gets the text to be displayed in the button.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the instance of the model view model.
        /// </summary>
        ITreeItemViewModel? ViewModel { get; }
    }
}
