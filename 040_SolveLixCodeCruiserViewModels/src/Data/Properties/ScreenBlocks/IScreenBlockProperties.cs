using System.ComponentModel;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Common properties of a screen block, bound through change notifications.
    /// </summary>
    public interface IScreenBlockProperties : IModelProperties, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <value>
        /// The data source.
        /// </value>
        IDataSource DataSource { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        bool IsValid { get; }

        /// <summary>
        /// Whether the block is placed inline.
        /// </summary>
        bool Inline { get; }

        #endregion
    }
}
