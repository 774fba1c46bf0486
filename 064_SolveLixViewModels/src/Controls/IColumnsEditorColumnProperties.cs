/*
 * Column settings for a columns editor: name, display name and binding width are read-only, while
 * visibility, hiding, sizing, width and sorting can be set.
 */
using SolveLix.Common.Data;

namespace SolveLix.ViewModels.Controls
{
    public interface IColumnsEditorColumnProperties
    {
        string Name { get; }

        string DisplayName { get; }

        bool Hidden { get; set; }

        string BindingWidth { get; }

        bool AutoSize { get; set; }

        double Width { get; set; }

        bool Sortable { get; set; }

        Sorting Sorting { get; set; }

        bool Visible { get; set; }
    }
}
