/*
 * Observable item for property views: icon names, a name, arbitrary object content and a read-only
 * flag that can be set.
 */
using System.ComponentModel;
using System.Windows;

namespace SolveLix.ViewModels
{
    public interface IPropertiesDecorator : INotifyPropertyChanged
    {
        string IconName { get; }

        string BottomGlyphIconName { get; }

        string Name { get; }

        object Content { get; }

        bool IsReadOnly { get; set; }
    }
}
