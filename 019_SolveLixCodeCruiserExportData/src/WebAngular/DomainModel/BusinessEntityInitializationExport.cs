using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.DomainModel
{
    /// <summary>
    /// Browser factory that creates a new object of a wizard's model with its default values.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class BusinessEntityInitializationExport<T> : NamedTextTransformExportData
    {
        public BusinessEntityInitializationExport(T data, string name) : base(name)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
