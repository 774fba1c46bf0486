/*
 * Represents a named permission that can sit in a tree, act as a list item, be indexed uniquely,
 * and always report Global as its functional type. The class is bound to
 * GlobalPermissionJsonConverter by an attribute. Of its own members, only the internal title and
 * desc properties carry JSON names; the public Name, DisplayName and Description are JsonIgnore.
 * The display name falls back to Name when nothing is stored. The unique index is either the Guid
 * or the Name. SystemGlobalPermission and UserGlobalPermission derive from it through these
 * protected constructors.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// A content permission definition
    /// </summary>
    [Serializable, GlobalPermissionJsonConverter]
    public class GlobalPermission : Permission, ITreeItemModel, ITreeItemKeyHolder, INamedObject, ITraceObject,
        ISystem, IUniqueIndexedMember, IDisplayedObject, IListAsObjectItem
    {
        #region Ctors

        /// <summary>
        /// Lets a subclass fix the identifier, as the JsonConstructor overloads of
        /// SystemGlobalPermission and UserGlobalPermission do with a stored Guid.
        /// </summary>
        protected GlobalPermission(Guid guid) : base(guid)
        {
        }

        /// <summary>
        /// Passes no Guid, so the identifier is whatever the parameterless base Permission
        /// constructor assigns.
        /// </summary>
        protected GlobalPermission()
        {
        }

        #endregion

        /// <summary>
        /// Name is the key used by IListAsObjectItem, the UniqueName index, the trace name and the
        /// display-name fallback, so renaming changes all of them.
        /// </summary>
        [Browsable(false), JsonIgnore]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Incoming titles go through the DisplayName setter and therefore through
        /// HandleBeforeSetDisplayName, not straight into the field.
        /// </summary>
        [JsonPropertyName("title"), JsonInclude]
        internal string DisplayNameForSerialization
        {
            get => this.GetDisplayNameSerializationValue();
            set => DisplayName = value;
        }

        /// <summary>
        /// Unlike the title, the incoming description is written straight to the field with no
        /// pre-processing.
        /// </summary>
        [JsonPropertyName("desc"), JsonInclude]
        internal string DescriptionForSerialization
        {
            get => this.GetDescriptionSerializationValue();
            set => _description = value;
        }


        /// <summary>
        /// Built on first access and cached. The backing field is NonSerialized, so after runtime
        /// deserialization the key is rebuilt on the next read.
        /// </summary>
        [Browsable(false), JsonIgnore]
        // ReSharper disable once NonSerializedMemberInSerializableClass
        public TreeItemKey TreeKey => _treeKey ??= new TreeItemKey(this);

        [Browsable(false), JsonIgnore]
        public string? DisplayName
        {
            // A null or empty stored value falls back to Name. For example, _displayName "" with
            // Name "Edit" reads as "Edit".
            get => string.IsNullOrEmpty(_displayName) ? GetDefaultDisplayName() : _displayName;
            set => _displayName = this.HandleBeforeSetDisplayName(value);
        }

        [Browsable(false), JsonIgnore]
        public string? Description
        {
            get => _description;
            set => _description = value;
        }
        
        /// <summary>
        /// Sealed, so both the system and user subclasses report Global.
        /// </summary>
        [Browsable(false), JsonIgnore]
        public sealed override PermissionFunctionalType FunctionalType => PermissionFunctionalType.Global;


        /// <summary>
        /// Only SystemGlobalPermission overrides this to true.
        /// </summary>
        [Browsable(false), JsonIgnore]
        public virtual bool IsSystem => false;

        [JsonIgnore]
        public bool IsSystemHidden => false;

        #region Implementation of ITraceObject

        /// <inheritdoc />
        [Browsable(false), JsonIgnore]
        string ITraceObject.TraceName => Name;

        #endregion

        #region Implementation of ITreeItemModel

        /// <inheritdoc />
        [Browsable(false), JsonIgnore]
        string ITreeItemModel.RelativeTreePath
        {
            get => _relativeTreePath;
            set => _relativeTreePath = value;
        }

        /// <inheritdoc />
        [Browsable(false), JsonIgnore]
        bool ITreeItemModel.HasFolders => false;

        /// <inheritdoc />
        [Browsable(false), JsonIgnore]
        List<string> ITreeItemModel.Folders => null;

        public string GetDisplayName() => DisplayName ?? Name;

        #endregion

        #region Implementation of IUniqueIndexedMember

        /// <summary>
        /// Returns the name unchanged, with no case folding or trimming.
        /// </summary>
        public string GetNormalizedName(string originalName)
        {
            return originalName;
        }

        public string GetDefaultDisplayName()
        {
            return Name;
        }

        /// <summary>
        /// Returns the stored Description, which may be null, rather than a fixed resource string
        /// as the functional permissions do.
        /// </summary>
        public override string GetDescription()
        {
            return Description;
        }
        

        #endregion

        #region Implementation of IUniqueIndexedMember

        /// <summary>
        /// UniqueIndx gives the Guid as 32 hex digits without hyphens ("N" format). UniqueName
        /// gives Name. Any other enum value throws.
        /// </summary>
        public string GetUniqueIndex(UniqueIndexType type = UniqueIndexType.UniqueIndx) => type switch
        {
            UniqueIndexType.UniqueIndx => Guid.ToString("N"),
            UniqueIndexType.UniqueName => Name,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };

        #endregion

        #region Implementation of IListAsObjectItem

        /// <inheritdoc />
        string IListAsObjectItem.GetItemKey() => Name;

        /// <inheritdoc />
        void IListAsObjectItem.SetItemKey(string key)
        {
            // Setting the list key renames the permission, because Name is the key.
            Name = key;
        }

        #endregion

        #region Private Fields

        private string _name;
        private string _displayName;
        private string _description;
        private string _relativeTreePath;

        [NonSerialized]
        private TreeItemKey _treeKey;
        #endregion
    }
}
