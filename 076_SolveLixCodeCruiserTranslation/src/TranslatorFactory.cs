using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SolveLix.Services.Contracts.Translation;

namespace SolveLix.CodeCruiser.Translation
{
    /// <summary>
    /// Gives one translator per culture pair: the user's corrections (kept in a file per pair
    /// under the user's local data folder) before the translation service.
    /// </summary>
    internal sealed class TranslatorFactory : ITranslatorFactory
    {
        private readonly Dictionary<string, TranslatorCache> _translators = new Dictionary<string, TranslatorCache>();

        private static string Folder => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SolveLix", "Code Cruiser", "Translations");

        public ITranslator GetTranslator(CultureInfo from, CultureInfo to)
        {
            var key = from.Name + "_" + to.Name;
            lock (_translators)
            {
                if (!_translators.TryGetValue(key, out var translator))
                {
                    translator = new TranslatorCache(Path.Combine(Folder, key + ".json"), new TranslationService());
                    _translators.Add(key, translator);
                }
                return translator;
            }
        }
    }
}
