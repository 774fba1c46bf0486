/*
 * Placeholder tree item model exposed through a shared Instance, with a fixed trace name and no
 * folders. Only Name, RelativeTreePath and IsSystem can be set, and GetNormalizedName returns its
 * input unchanged.
 */
using System.Collections.Generic;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;

namespace SolveLix.Data;

[AsResolveFactoryParameter]
public sealed class DummyTreeItemModel : ITreeItemModel
{
    /// <summary>
    /// Values set on this shared instance are seen by every caller that uses it.
    /// </summary>
    public static readonly DummyTreeItemModel Instance = new();

    private TreeItemKey _treeKey;
    
    public string                 Name                  { get; set; }
    public string                 GetNormalizedName(string originalName) => originalName;

    public string GetNormalizedDisplayName(string originalDisplayName) => originalDisplayName;

    public TreeItemKey            TreeKey               => _treeKey ??= new TreeItemKey(this);
    
    public string                 RelativeTreePath      { get; set; }
    public bool                   HasFolders            => false;
    /// <summary>
    /// Returns null rather than an empty list, so callers should test HasFolders before using it.
    /// </summary>
    public List<string>           Folders               => null;
    public bool                   IsSystem              { get; set; }
    public bool                   IsSystemHidden        => false;
    public string                 TraceName             => "Dummy";
}
