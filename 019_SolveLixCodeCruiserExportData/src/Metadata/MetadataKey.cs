using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    public class MetadataKey
    {
        private readonly ISysObjectExport _data;

        public static MetadataKey[] GetMetadataKeys(MetadataKey parent, IEnumerable<ISysObjectExport> data, bool onlyPublic)
        {
            // When onlyPublic is set, a private object is dropped together with its whole
            // subtree, because its children are never visited.
            return data.Where(o => !onlyPublic || !o.IsPrivate())
                           .Select(o => new MetadataKey(parent, o, onlyPublic))
                           .ToArray();
        }

        /// <summary>
        /// Builds the whole subtree eagerly. Each child gets this key as its parent, and onlyPublic
        /// carries down to every level.
        /// </summary>
        public MetadataKey(MetadataKey parent, ISysObjectExport data, bool onlyPublic)
        {
            this.Parent = parent;
            _data = data;
            this.Children = GetMetadataKeys(this, data.Children, onlyPublic);
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public MetadataKey Parent { get; }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id => _data.ObjectId;

        /// <summary>
        /// Gets the code name.
        /// </summary>
        /// <value>The code name.</value>
        public string CodeName => _data.CodeName;

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description => _data.Description;

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public IReadOnlyCollection<MetadataKey> Children { get; }
    }
}
