using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// Base data used to re-build C# and JavaScript metadata keys data files in clean solution.
    /// </summary>
    public abstract class MetadataKeysExport : NamedTextTransformExportData
    {
        /// <summary>
        /// The keys keep the caller's order. Only the objects export sorts its input.
        /// </summary>
        protected MetadataKeysExport(string name, MetadataKey[] keys)
            : base(name)
        {
            Keys = keys;
        }

        public MetadataKey[] Keys { get; private set; }
    }
}
