/*
 * Holds three switches for generating property controls. Default returns a fresh instance with all
 * three set on each read, so a caller can change its copy without affecting others.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator
{
    public sealed class PropertyControlGenerationSettings
    {
        public static PropertyControlGenerationSettings Default => new PropertyControlGenerationSettings()
        {
            IgnoreIdentity = true,
            IgnoreParentIdProperty = true,
            IgnoreChildListIfChildIsNotSubEntity = true,
        };
        public bool IgnoreIdentity { get; set; }
        public bool IgnoreParentIdProperty { get; set; }
        public bool IgnoreChildListIfChildIsNotSubEntity { get; set; }
    }
}
