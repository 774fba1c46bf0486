/*
 * Exports string resources as JSON under the name "screenResources." followed by the culture. Each
 * resource becomes a name/value item, with its default-culture text escaped for use inside a JSON
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Resources;


namespace SolveLix.CodeCruiser.Export.Data.WebAngular
{
    [JsonExportImportFormat]
    public sealed class StringResourceExport : NamedTextTransformExportData
    {
        private readonly IEnumerable<Resource> resources;


        /// <summary>
        /// The culture is used only to build the name; for example, "en" gives
        /// "screenResources.en".
        /// </summary>
        public StringResourceExport(IEnumerable<Resource> resources, string defaultCulture)
        : base($"screenResources.{defaultCulture}")
        {
            this.resources = resources;
        }

        public ResourceItem[] StringItems
        {
            get
            {
                // The resources are enumerated again on every read, and each read builds a new
                // array.
                return resources.Select(r => new ResourceItem(r.Name, ToJson(r.DefaultCulture))).ToArray();
            }
        }

        /// <summary>
        /// Backslashes are escaped before quotes and line breaks; otherwise the backslashes added
        /// for those would be doubled again. Blank or whitespace-only values become empty.
        /// </summary>
        private string ToJson(string value)
        {
            if(!string.IsNullOrWhiteSpace(value))
            {
                // Example: the text a"b\ first becomes a"b\\ and then a\"b\\.
                return value.Replace(@"\", @"\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
            }

            return string.Empty;
        }
    }
}
