/*
 * An enumerable set of resource file links. It can add a resource from a file path or a named
 * stream, remove one, open its content, and expose images and icons as observable collections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    public interface IResourceManager : IEnumerable<ResFileLink>
    {
        ResFileLink AddResource(string filePath);

        ResFileLink AddResource(string fileName, Stream stream);

        /// <summary>
        /// Returns a bool so callers can tell whether the removal took place.
        /// </summary>
        bool RemoveResource(ResFileLink link);

        ObservableCollection<ResFileLink> Images { get; }

        ObservableCollection<ResFileLink> Icons { get; }

        Stream GetResource(ResFileLink link);
    }
}
