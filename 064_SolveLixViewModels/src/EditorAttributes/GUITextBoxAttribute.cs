/*
 * A code-editor attribute variant whose AlwaysCoverByPanel is fixed to true.
 */
namespace SolveLix.ViewModels.EditorAttributes
{
    public sealed class GUITextBoxAttribute : GUICodeEditorAttribute
    {
        public override bool AlwaysCoverByPanel { get { return true; } }
    }
}
