using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.ViewModels.TreeView.Folders
{
    /// <summary>
    /// Type folder made of other type folders; it accepts every type they accept and passes each
    /// child on to the folder that takes it.
    /// </summary>
    public class AggregateTypeFolderViewModel : TypeFolderViewModel
    {
        private readonly TypeFolderViewModel[] _folders;

        public AggregateTypeFolderViewModel(string uniqueKey, Type resourceType, string resourceName, params TypeFolderViewModel[] folders)
            : base(uniqueKey, resourceType, resourceName, folders.SelectMany(folder => folder.SupportedChildren).Distinct().ToArray())
        {
            _folders = folders;
        }

        protected override IEnumerable<TypeFolderViewModel> GetTypeFolders()
        {
            return _folders;
        }

        /// <summary>
        /// The inner folders are placed as soon as this folder is in the tree, so children added
        /// through it reach them.
        /// </summary>
        protected override void EndInitialization()
        {
            _ = Children;
        }
    }
}
