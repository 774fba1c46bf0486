/*
 * Contract for building a MappedExtractor bound to one database platform's manager.
 */
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Compare
{
    public interface IMappedExtractorFactory
    {
        MappedExtractor Create(IDatabasePlatformManager manager);
    }
}
