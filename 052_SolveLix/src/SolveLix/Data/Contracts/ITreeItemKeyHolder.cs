/*
 * Exposes a read-only tree key that System.Text.Json leaves out of serialized output.
 */
using System.Text.Json.Serialization;

namespace SolveLix.Data.Contracts;

public interface ITreeItemKeyHolder
{
    [JsonIgnore]
    public TreeItemKey TreeKey { get; }
}
