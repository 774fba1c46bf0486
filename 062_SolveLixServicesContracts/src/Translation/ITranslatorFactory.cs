/*
 * Returns a translator for one source and one target culture.
 */
using System.Globalization;

namespace SolveLix.Services.Contracts.Translation
{
    public interface ITranslatorFactory
    {
        ITranslator GetTranslator(CultureInfo from, CultureInfo to);
    }
}
