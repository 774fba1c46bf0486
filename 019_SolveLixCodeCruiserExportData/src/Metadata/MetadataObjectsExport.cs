using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// Base data used to re-build C# and JavaScript metadata.objects data files in clean solution.
    /// </summary>
    public abstract class MetadataObjectsExport : NamedTextTransformExportData
    {
        protected MetadataObjectsExport(string name, ISysObjectExport[] objects)
            : base(name)
        {
            // Sorting by code name keeps the generated files stable whatever order the input has.
            Objects = objects.OrderBy(o => o.CodeName).ToArray();
        }

        public ISysObjectExport[] Objects { get; private set; }
    }
}
