/*
 * Holds a JSON object for a settings export named after the given file, and renders it through
 * JsonObjJsonConverter.
 */
using SolveLix.CodeCruiser.Data.AppOptions.Json;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Configuration
{
    [JsonConfigExportImportFormat]
    public sealed class AppsettingsConfigExport : NamedTextTransformExportData
    {
        private JsonObj JsonObj { get; }

        public AppsettingsConfigExport(string _fileName, JsonObj _jsonObj) : base(_fileName)
        {
            JsonObj = _jsonObj;
        }

        /// <summary>
        /// Serializes on every call, so changes made to the held JsonObj after construction appear
        /// in the output.
        /// </summary>
        public string GetBody()
        {
            return JsonObjJsonConverter.Write(JsonObj, true);
        }
    }
}
