/*
 * Keeps a dictionary of user corrections in front of a fallback ITranslator. The dictionary is
 * loaded once from a JSON file when the cache is built. ChangeTranslation edits it only in memory,
 * and only Flush writes it back by rewriting the whole file. All three methods lock the same
 * dictionary, so their reads and writes of it don't overlap across threads.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using SolveLix.Services.Contracts.Translation;

namespace SolveLix.CodeCruiser.Translation
{
    /// <summary>
    /// Translates from the corrections the user made before, else through the service; Flush
    /// writes the corrections to its file.
    /// </summary>
    internal sealed class TranslatorCache : ITranslatorCache
    {
        private readonly string _file;
        private readonly ITranslator _service;
        private readonly Dictionary<string, string> _corrections;

        public TranslatorCache(string file, ITranslator service)
        {
            _file = file;
            _service = service;
            // A missing file starts with no corrections. An existing file must hold a JSON object
            // of string values, or the constructor throws.
            _corrections = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        public bool TryTranslate(string text, out string translated)
        {
            lock (_corrections)
            {
                // A null text skips the dictionary, which would throw on a null key, and goes
                // straight to the service.
                if (text != null && _corrections.TryGetValue(text, out translated))
                {
                    return true;
                }
            }
            // The service is called after the lock is released, so a translation doesn't hold up
            // other callers.
            return _service.TryTranslate(text, out translated);
        }

        public void ChangeTranslation(string original, string translated)
        {
            lock (_corrections)
            {
                _corrections[original] = translated;
            }
        }

        public void Flush()
        {
            lock (_corrections)
            {
                // Creates the folder if it doesn't exist yet, so the first Flush can write the
                // file.
                Directory.CreateDirectory(Path.GetDirectoryName(_file));
                File.WriteAllText(_file, JsonSerializer.Serialize(_corrections));
            }
        }
    }
}
