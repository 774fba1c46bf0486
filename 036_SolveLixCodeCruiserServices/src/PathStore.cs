/*
 * Stores settings files as text in one fixed directory; writes create that directory if it is
 * missing, and reads of a missing file return null rather than throwing.
 */
using System.IO;
using SettingsProviderNet;

 

 

namespace SolveLix.CodeCruiser.Services
{

    internal class PathStore : JsonSettingsStoreBase

    {

        readonly string _path;

 

        public PathStore(string path)

        {

            _path = path;

        }

 

        protected override void WriteTextFile(string filename, string fileContents)

        {

            // The directory is only created on a write, so reads never create it.
            if (!Directory.Exists(_path)) Directory.CreateDirectory(_path);

            File.WriteAllText(Path.Combine(_path, filename), fileContents);

        }

 

        protected override string ReadTextFile(string filename)

        {

            var filePath = Path.Combine(_path, filename);

            return File.Exists(filePath) ? File.ReadAllText(filePath) : null;

        }

    }

}
