using System.ComponentModel;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Appearance of a details control, split into separate label and control settings.
    /// </summary>
    public interface IDetailsControlAppearanceProperties : INotifyPropertyChanged
    {
        /// <summary>
        /// The underlying appearance model that Label and Control edit.
        /// </summary>
        IDetailsControlAppearance Value { get; }

        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        IControlAppearanceProperties Label { get; }

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        IControlAppearanceProperties Control { get; }
    }
}
