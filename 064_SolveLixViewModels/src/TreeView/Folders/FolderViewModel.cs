using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.Attributes;
using Res = SolveLix.ViewModels.Properties.Resources;

namespace SolveLix.ViewModels.TreeView.Folders
{
    /// <summary>
    /// A folder of the tree. It has no model: its children belong to the nearest item above that is
    /// not a folder (the real parent), which also keeps the folder paths in its model's Folders.
    /// </summary>
    [AddNew(typeof(Res), nameof(Res.Folder), NameSuffix = nameof(Res.NewFolder), IconFileName = "folder")]
    public class FolderViewModel : BaseTreeViewModel, IDocumentAreaHolderTreeItemViewModel
    {
        private readonly Type[] _supportedChildren;
        private readonly bool _supportFolders;
        private readonly TreeItemKey _treeKey = new TreeItemKey(new DummyTreeItemModel());
        private Lazy<IDocumentAreaViewModel> _area;
        private bool _isSystem;

        /// <summary>
        /// Without supported children the folder accepts what its parent accepts.
        /// </summary>
        public FolderViewModel(string itemKey, Type[] supportedChildren, bool supportFolders)
            : base(new FolderProperties())
        {
            ItemKey = itemKey;
            _supportedChildren = supportedChildren;
            _supportFolders = supportFolders;
            _area = new Lazy<IDocumentAreaViewModel>(() =>
            {
                var area = new DocumentAreaViewModel();
                area.Init(this);
                return area;
            });
        }

        public new FolderProperties Properties => (FolderProperties)_properties;

        public override TreeItemKey TreeKey => _treeKey;

        public override bool IsSystem => _isSystem;

        public override string DefaultIconName => "folder";

        public override string TypeName => Res.FolderTypeName;

        public override string TypePluralName => Res.FolderTypePluralName;

        public override bool IsFolder => true;

        public override bool SupportFolders => _supportFolders;

        public override Type[] SupportedChildren => _supportedChildren ?? Parent?.SupportedChildren ?? Array.Empty<Type>();

        /// <summary>
        /// Position among sibling folders; folders are ordered by it.
        /// </summary>
        public int FolderOrderIndex { get; set; }

        public IDocumentAreaViewModel Area => _area.Value;

        public bool IsActive => IsActiveDocumentArea;

        /// <summary>
        /// Whether selecting the folder opens it as a document area.
        /// </summary>
        protected bool IsActiveDocumentArea { get; set; } = true;

        internal void SetIsSystem(bool isSystem)
        {
            _isSystem = isSystem;
        }

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            return GetRealParent().GetChildrenContainer(itemModelType);
        }

        protected internal override bool BeforeAddModelChild(ITreeItemModel model)
        {
            return GetRealParent().BeforeAddModelChild(model);
        }

        protected internal override void AfterAddChildModel(ITreeItemModel model)
        {
            GetRealParent().AfterAddChildModel(model);
        }

        protected internal override bool BeforeRemoveChildModel(ITreeItemModel model)
        {
            return GetRealParent().BeforeRemoveChildModel(model);
        }

        protected internal override void AfterRemoveChildModel(ITreeItemModel model)
        {
            GetRealParent().AfterRemoveChildModel(model);
        }

        /// <summary>
        /// After a rename, moves the folder's paths in the real parent's Folders and the paths of
        /// the items below it to the new name.
        /// </summary>
        internal void OnRenamed(string oldPath)
        {
            if (Parent == null)
            {
                return;
            }

            var newPath = this.GetTreePath(true);
            var folders = GetRealParent()._properties.Model?.Folders;
            if (folders != null)
            {
                if (!string.IsNullOrEmpty(oldPath))
                {
                    for (var i = 0; i < folders.Count; i++)
                    {
                        if (folders[i] == oldPath || folders[i]?.StartsWith(oldPath + "/", StringComparison.Ordinal) == true)
                        {
                            folders[i] = newPath + folders[i].Substring(oldPath.Length);
                        }
                    }
                }

                if (newPath != null && !folders.Contains(newPath))
                {
                    folders.Add(newPath);
                }
            }

            foreach (var item in Children.Recursive().OfType<BaseTreeViewModel>())
            {
                item.RefreshRelativePath();
            }
        }
    }
}
