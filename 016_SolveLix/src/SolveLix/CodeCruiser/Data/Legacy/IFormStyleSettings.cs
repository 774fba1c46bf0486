/*
 * Mutable integer layout metrics for generated forms. They cover control offsets and height, label
 * height, spacing and offsets, row spacing, grid editor form offsets and width, and wizard page
 * size.
 */
namespace SolveLix.CodeCruiser.Data.Legacy
{
    public interface IFormStyleSettings
    {
        int CONTROL_LEFT_OFFSET { get; set; }

        int CONTROL_RIGHT_OFFSET { get; set; }

        int CONTROL_HEIGHT { get; set; }

        int GRIDEDITOR_FORM_CONTROL_RIGHT_OFFSET { get; set; }

        int GRIDEDITOR_FORM_TOP_OFFSET { get; set; }

        int GRIDEDITOR_FORM_WIDTH { get; set; }

        int LABEL_HEIGHT { get; set; }

        int LABEL_HEIGHT_WITH_SPACE { get; set; }

        int LABEL_TOP_OFFSET { get; set; }

        int LABEL_RIGHT_OFFSET { get; set; }

        int LABEL_LEFT_OFFSET { get; set; }

        int ROW_BETWEEN_OFFSET { get; set; }

        int WIZARD_PAGE_HEIGHT { get; set; }

        int WIZARD_PAGE_WIDTH { get; set; }
    }
}
