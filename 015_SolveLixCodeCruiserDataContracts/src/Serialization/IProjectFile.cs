/*
 * A project file with a path that can be opened as a read stream.
 */
using System.IO;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization
{
    public interface IProjectFile
    {
        string Path { get; }

        Stream OpenRead();
    }
}
