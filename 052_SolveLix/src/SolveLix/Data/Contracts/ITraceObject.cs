/*
 * Declares a read-only trace name that System.Text.Json skips when serializing.
 */
using System.Text.Json.Serialization;

namespace SolveLix.Data.Contracts;

public interface ITraceObject
{
    [JsonIgnore]
    public string TraceName { get; }
}
