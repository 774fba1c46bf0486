/*
 * Holds the layout offsets and sizes for generated wizard pages and grid editor forms as a mutable
 * value type, with one preset for wizard pages.
 */
namespace SolveLix.CodeCruiser.Data.Legacy
{
    public struct FormStyleSettings : IFormStyleSettings
    {
        public int ROW_BETWEEN_OFFSET { get; set; }
        public int LABEL_TOP_OFFSET { get; set; }
        public int LABEL_RIGHT_OFFSET { get; set; }
        public int LABEL_HEIGHT_WITH_SPACE { get; set; }
        public int CONTROL_RIGHT_OFFSET { get; set; }
        public int CONTROL_LEFT_OFFSET { get; set; }
        public int GRIDEDITOR_FORM_CONTROL_RIGHT_OFFSET { get; set; }
        public int GRIDEDITOR_FORM_TOP_OFFSET { get; set; }
        public int WIZARD_PAGE_WIDTH { get; set; }
        public int WIZARD_PAGE_HEIGHT { get; set; }
        public int GRIDEDITOR_FORM_WIDTH { get; set; }
        public int CONTROL_HEIGHT { get; set; }
        public int LABEL_HEIGHT { get; set; }
        public int LABEL_LEFT_OFFSET { get; set; }

        /// <summary>
        /// Because this is a struct in a readonly field, callers work on copies, and changing a
        /// copied value leaves the preset unchanged. CONTROL_HEIGHT is not set here, so it reads 0.
        /// LABEL_HEIGHT_WITH_SPACE is LABEL_HEIGHT 23 plus 2.
        /// </summary>
        public static readonly FormStyleSettings DefaultWizardPageSettings = new FormStyleSettings
        {
            ROW_BETWEEN_OFFSET = 6,
            LABEL_LEFT_OFFSET = 0,
            LABEL_TOP_OFFSET = 4,
            LABEL_RIGHT_OFFSET = 6,
            LABEL_HEIGHT_WITH_SPACE = 25,
            LABEL_HEIGHT = 23,
            CONTROL_RIGHT_OFFSET = 23,     
            CONTROL_LEFT_OFFSET = 150,
            WIZARD_PAGE_WIDTH = 416,
            WIZARD_PAGE_HEIGHT = 400,
            GRIDEDITOR_FORM_WIDTH = 459,
            GRIDEDITOR_FORM_TOP_OFFSET = 9,
            GRIDEDITOR_FORM_CONTROL_RIGHT_OFFSET = 20
        };

    }
}
