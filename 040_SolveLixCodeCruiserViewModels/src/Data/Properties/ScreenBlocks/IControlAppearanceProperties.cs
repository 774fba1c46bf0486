using System.ComponentModel;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Spacing settings for one visual part of a control, raising change notifications for binding.
    /// </summary>
    public interface IControlAppearanceProperties : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the margin.
        /// </summary>
        /// <value>
        /// The margin.
        /// </value>
        ThicknessProperties Margin { get; }

        /// <summary>
        /// Gets the padding.
        /// </summary>
        /// <value>
        /// The padding.
        /// </value>
        ThicknessProperties Padding { get; }
    }
}
