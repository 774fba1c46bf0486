namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// Placement of the label and the control of one details block field.
    /// </summary>
    public interface IDetailsControlAppearance
    {
        DetailsControlAppearanceType Type { get; }

        IControlAppearance Label { get; }

        IControlAppearance Control { get; }

        IDetailsControlAppearance Clone();
    }
}
