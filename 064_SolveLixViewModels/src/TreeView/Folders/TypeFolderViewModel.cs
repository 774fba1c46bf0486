using System;
using SolveLix.Common.Resources;

namespace SolveLix.ViewModels.TreeView.Folders
{
    /// <summary>
    /// Fixed folder that groups the children of given view model types under a localized name.
    /// It is left out of tree paths.
    /// </summary>
    public class TypeFolderViewModel : FolderViewModel
    {
        public TypeFolderViewModel(string uniqueKey, Type resourceType, string resourceName, params Type[] supportedChildren)
            : this(uniqueKey, resourceType, resourceName, false, supportedChildren)
        {
        }

        public TypeFolderViewModel(string uniqueKey, Type resourceType, string resourceName, bool supportFolders, params Type[] supportedChildren)
            : base(uniqueKey, supportedChildren ?? Array.Empty<Type>(), supportFolders)
        {
            Properties.InitName(new StringResource(resourceType, resourceName).GetLocalization());
        }

        public override bool IsTreePathSkipped => true;

        public override bool CanRemove => false;

        public override bool CanCut => false;
    }
}
