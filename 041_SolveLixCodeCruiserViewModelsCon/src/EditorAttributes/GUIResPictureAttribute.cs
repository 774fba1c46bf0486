using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes
{
    /// <summary>
    /// Picks a picture of the solution's resources; Group tells icons from images.
    /// </summary>
    public sealed class GUIResPictureAttribute : GUICodeEditorAttribute
    {
        public ResourceGroup Group { get; set; }
    }
}
