/*
 * Combines the key, naming, tracing and system contracts into one tree item model whose path and
 * folder members are all excluded from JSON; the interface carries the marker for use as a
 * resolve-factory parameter.
 */
using System.Text.Json.Serialization;

using VelveLia.Extensions.DependencyInjection;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Data.Contracts;

[AsResolveFactoryParameter]
public interface ITreeItemModel : ITreeItemKeyHolder, INamedObject, ITraceObject, ISystem
{
    [JsonIgnore]
    public string? RelativeTreePath { get; set; }

    [JsonIgnore]
    public bool HasFolders { get; }

    [JsonIgnore]
    public List<string> Folders { get; }
}
