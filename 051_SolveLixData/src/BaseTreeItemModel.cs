/*
 * Base class for tree item models serialized with System.Text.Json. Name is excluded from JSON and
 * travels as the list item key through the IListAsObjectItem methods instead. The relative path is
 * written with each segment reduced to its part after '|'. Folders are written as a list under
 * their own property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Serialization;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.Data;

[Serializable]
[AsResolveFactoryParameter]
public abstract class BaseTreeItemModel : ITreeItemModel, IListAsObjectItem
{
    private List<string>  _folders;
    /// <summary>
    /// Cached key, built on the first TreeKey read and excluded from serialization by
    /// NonSerialized.
    /// </summary>
    [NonSerialized]
    private TreeItemKey   _treeKey;
	private bool          _isSystem;
	private bool          _isSystemHidden;

    protected BaseTreeItemModel() { }
    
    /// <summary>
    /// Gives the copy its own folder list, so editing it leaves the origin unchanged. The system
    /// flags are not copied, and the copy builds its TreeKey again on first read.
    /// </summary>
    protected BaseTreeItemModel(BaseTreeItemModel origin)
    {
        Name = origin.Name;
        RelativeTreePath = origin.RelativeTreePath;
        if (origin._folders != null)
        {
            _folders = origin._folders.ToList();
        }
    }
    
    [JsonIgnore]
    public virtual string Name { get; set; }
    
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [JsonPropertyOrder(-2)]
    public virtual bool IsSystem
    {
	    get => _isSystem;
	    set => _isSystem = value;
    }
    
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [JsonPropertyOrder(-2)]
    public bool IsSystemHidden
    {
	    get => _isSystemHidden;
	    set => _isSystemHidden = value;
    }
    
    [JsonPropertyName("relPath")]
    [JsonInclude]
    [JsonPropertyOrder(30)]
    public virtual string RelativeTreePathForJsonSerialization
    {
	    // Reading turns "a|Sales/b|Orders" into "Sales/Orders". Writing stores the value
	    // unchanged, so a deserialized item holds the reduced path.
	    get => RelativeTreePath.ConvertToRelativePathWithoutGuids();
        set => RelativeTreePath = value;
    }
    
    [JsonPropertyName("folders")]
    [JsonInclude]
    [JsonPropertyOrder(30)]
    [Browsable(false)]
    public virtual List<string> FoldersForJsonSerialization
    { 
        // Reads the backing field directly, so serializing does not create an empty list the way
        // reading Folders would.
        get => _folders.NullIfEmpty(); 
        set => _folders = value;
    }
    
    [JsonIgnore]
    public string RelativeTreePath { get; set; }
    [JsonIgnore]
    public List<string> Folders => _folders ??= [];
    [JsonIgnore]
    public virtual string TraceName => Name;
    [JsonIgnore]
    public TreeItemKey TreeKey => _treeKey ??= new TreeItemKey(this);
    [JsonIgnore]
    public bool HasFolders => _folders is { Count: > 0 };

	public virtual string GetNormalizedName(string originalName) => originalName;
    
    public virtual string GetDefaultDisplayName() => Name;

    public override string ToString() => Name;

    ////// IListAsObjectItem members ///////////////////////////////////////////////////////////////

    string IListAsObjectItem.GetItemKey() => GetItemKeyInternal();
    void IListAsObjectItem.SetItemKey(string key) => SetItemKeyInternal(key);
    
    ////// Protected API ///////////////////////////////////////////////////////////////////////////

    protected virtual string NoNameSerializationItemKeyPrefix => null;

	/// <summary>
	/// A nameless item falls back to the prefix placeholder, which is null in this base class.
	/// </summary>
	protected virtual string GetItemKeyInternal() => Name ?? NoNameSerializationItemKeyPrefix;
    
    protected virtual void SetItemKeyInternal(string key)
    {
        // Mirrors GetItemKeyInternal: a null key or the placeholder leaves Name unset, so a
        // nameless item round-trips with Name still null.
        if (key != null && key != NoNameSerializationItemKeyPrefix)
            Name = key;
    }
}
