namespace SolveLix.Services.Contracts.Translation
{
    /// <summary>
    /// A translator that keeps corrections made by the user.
    /// </summary>
    public interface ITranslatorCache : ITranslator
    {
        /// <summary>
        /// Replaces the translation of original with translated.
        /// </summary>
        void ChangeTranslation(string original, string translated);

        /// <summary>
        /// Writes the changed translations to the cache's store.
        /// </summary>
        void Flush();
    }
}
