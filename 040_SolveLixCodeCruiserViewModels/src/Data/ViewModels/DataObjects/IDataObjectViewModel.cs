/*
 * Tree item for a data object that holds a document area with tabs and exposes its IDataObject
 * model. It reports whether navigation properties can be created and can refresh its content.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Tabs;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects
{
    public interface IDataObjectViewModel : IDocumentAreaHolderTreeItemViewModel, ISystem, IDocumentAreaHolderViewModel
    {
        IDataObject Model { get; }
        TabsContentViewModel Tabs { get; }

        bool CanCreateNavigationProperties { get; }

        void RefreshContent();
    }
}
