namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// Layout of a details block field: label above the control or label and control apart.
    /// </summary>
    public enum DetailsControlAppearanceType
    {
        OnTop = 0,
        StandAlone,
        StandAloneLabel
    }
}
