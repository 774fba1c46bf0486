// Stand-in for the external machine translation service, which can't be had here: it knows no
// culture, so it translates nothing and the names stay as they are.
using SolveLix.Services.Contracts.Translation;

namespace SolveLix.CodeCruiser.Translation
{
    internal sealed class TranslationService : ITranslator
    {
        public bool TryTranslate(string text, out string translated)
        {
            translated = null;
            return false;
        }
    }
}
