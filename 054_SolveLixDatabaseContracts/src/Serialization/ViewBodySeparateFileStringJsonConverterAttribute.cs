/*
 * Preset of the separate-file string JSON converter attribute that passes the fixed arguments
 * "db.body" and ".sql" to its base constructor.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common.Serialization;

namespace SolveLix.Database.Contracts.Serialization
{
    public sealed class ViewBodySeparateFileStringJsonConverterAttribute : SeparateFileStringJsonConverterAttribute
    {
        public ViewBodySeparateFileStringJsonConverterAttribute() : base("db.body", ".sql")
        {
        }
    }
}
