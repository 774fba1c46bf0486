namespace SolveLix.Services.Contracts.Translation
{
    /// <summary>
    /// Translates text from one culture to another.
    /// </summary>
    public interface ITranslator
    {
        /// <summary>
        /// False when no translation is known; translated is then not to be used.
        /// </summary>
        bool TryTranslate(string text, out string translated);
    }
}
