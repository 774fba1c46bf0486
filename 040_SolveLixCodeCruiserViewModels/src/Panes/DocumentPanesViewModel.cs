using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Folders;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Panes
{
    /// <summary>
    /// Represents the document panes in the center of the code cruiser application.
    /// </summary>
    public sealed class DocumentPanesViewModel : NotifyObject, ISolutionObserver, ISelectedItemObserver
    {
        /// <summary>
        /// Creates a new instance of DocumentPanesViewModel.
        /// </summary>
        /// <param name="commandFactory">The command factory.</param>
        /// <param name="selectedItemService">The selected item service.</param>
        /// <param name="treeItemViewModelResolver">Resolver used to refresh the selected tree item before opening a document pane.</param>
        public DocumentPanesViewModel(
            ICommandFactory commandFactory,
            ISelectedItemService selectedItemService,
            ITreeItemViewModelResolver treeItemViewModelResolver)
        {
            this.CommandFactory = commandFactory;
            this.SelectedItemService = selectedItemService;
            this.TreeItemViewModelResolver = treeItemViewModelResolver;

            this.Panes = new ObservableCollection<DocumentPaneViewModel>();

            // A null pane is handled by Remove, which returns false and leaves Panes unchanged.
            this.OnPaneCloseCommand = commandFactory.CreateCommand<DocumentPaneViewModel>("PaneClose", ClosePane);
        }

        private DocumentPaneViewModel _selectedPane;

        /// <summary>
        /// Gets or sets the command factory to create commands.
        /// </summary>
        private ICommandFactory CommandFactory { get; set; }

        /// <summary>
        /// Gets or sets the selected item service.
        /// </summary>
        private ISelectedItemService SelectedItemService { get; set; }

        /// <summary>
        /// Gets or sets the tree item resolver used to refresh UI tree nodes/selection.
        /// </summary>
        private ITreeItemViewModelResolver TreeItemViewModelResolver { get; set; }

        /// <summary>
        /// Gets the collection of panes that are currently opened in the application.
        /// </summary>
        public ObservableCollection<DocumentPaneViewModel> Panes { get; private set; }

        /// <summary>
        /// Gets or sets the index of the tab that is currently selected.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (SelectedPane == null)
                {
                    return -1;
                }

                return this.Panes.IndexOf(SelectedPane);
            }
            set
            {
                if (value == -1)
                {
                    SelectedPane = null;
                }
                else
                {
                    // This throws if value is outside Panes, apart from -1.
                    SelectedPane = this.Panes[value];
                    // SelectedPane has already raised SelectedIndex, so this second notification
                    // is redundant.
                    OnPropertyChanged("SelectedIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets tab item that is currently selected.
        /// </summary>
        public DocumentPaneViewModel SelectedPane
        {
            get { return _selectedPane; }
            set
            {
                // Setting the same pane again still raises both notifications and pushes the
                // selection to the service. The tree selection then re-syncs even when the tab did
                // not change.
                if (_selectedPane == value)
                {
                    OnPropertyChanged("SelectedPane");
                    OnPropertyChanged("SelectedIndex");
                    RefreshSelectedItem(false);
                    return;
                }

                // The handler moves from the old pane to the new one. Only the selected pane can
                // drive the selection service, and a closed pane does not stay subscribed.
                if (_selectedPane != null)
                {
                    _selectedPane.SelectedItemChanged -= SelectedPane_SelectedItemChanged;
                }

                _selectedPane = value;

                if (_selectedPane != null)
                {
                    _selectedPane.SelectedItemChanged += SelectedPane_SelectedItemChanged;
                }

                OnPropertyChanged("SelectedPane");
                OnPropertyChanged("SelectedIndex");

                RefreshSelectedItem(false);
            }
        }

        /// <summary>
        /// Refreshes the selected item on the selected pane.
        /// </summary>
        private void SelectedPane_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Forwards the pane's flag. When it is true, the echo back through
            // ISelectedItemObserver is ignored, which avoids a loop.
            RefreshSelectedItem(e.SelectAsListItem);
        }

        /// <summary>
        /// Refreshes the selected item on the selected pane.
        /// </summary>
        /// <param name="selectAsListItem">True if the item should be
        /// selected as a list option, false otherwise.</param>
        private void RefreshSelectedItem(bool selectAsListItem)
        {
            var selectedItem = SelectedPane?.SelectedItem;

            // Passes this as the source. When SelectedPane is null, it sends a null item.
            SelectedItemService.ChangeSelectedItem(
                new SelectedItemEventArgs(
                    selectedItem,
                    selectAsListItem,
                    this));
        }

        /// <summary>
        /// Adds a new pane at the front of the opened panes.
        /// </summary>
        /// <param name="documentItem">
        /// The editor host.
        /// </param>
        /// <param name="selectedItem">
        /// The selected tree node.
        /// </param>
        /// <param name="isPreview">
        /// True if preview.
        /// </param>
        /// <returns>The added pane.</returns>
        public DocumentPaneViewModel AddPane(IDocumentAreaHolderTreeItemViewModel documentItem, ITreeItemViewModel selectedItem, bool isPreview)
        {
            var paneModel = new DocumentPaneViewModel(CommandFactory) { IsPreview = isPreview };

            paneModel.SetDocumentItem(documentItem, selectedItem);
            this.Panes.Insert(0, paneModel);

            return paneModel;
        }

        /// <summary>
        /// Gets command required to close a pane.
        /// </summary>
        public ICommand OnPaneCloseCommand { get; private set; }

        /// <summary>
        /// Closes the specified document pane.
        /// </summary>
        /// <param name="paneModel">The pane to close.</param>
        private void ClosePane(DocumentPaneViewModel paneModel)
        {
            // Removing the selected pane does not clear SelectedPane here.
            this.Panes.Remove(paneModel);
        }

        /// <summary>
        /// A soluion has been updated, a solution is being closed, or a solution
        /// is being opened.
        /// </summary>
        /// <param name="context">Contains data about a solution that requries
        /// updating.</param>
        void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context)
        {
            if (context.UpdateKind == SolutionUpdateKind.LightModuleRefresh)
            {
                // Loops over a snapshot because a rebind or a refresh handler may change Panes
                // while the loop runs.
                foreach (var pane in this.Panes.ToArray())
                {
                    try
                    {
                        RebindPaneAfterModuleRefresh(pane);

                        // Agent code lives on AgentArea, not the generic AreaViewModel.
                        if (pane.DocumentItem is AgentDefinitionViewModel agentDefinition &&
                            agentDefinition.Area is AgentAreaViewModel agentArea)
                        {
                            agentArea.NotifyModelRefreshed();
                        }

                        pane.ForceRefreshDocumentBinding();
                    }
                    catch
                    {
                        // Keep the refresh best-effort. A failed bind should not abort project refresh.
                    }
                }

                if (SelectedPane != null)
                {
                    SelectedPane.ForceRefreshDocumentBinding();
                }

                return;
            }

            // Any update other than a light module refresh, such as an open, a close or a full
            // update, drops every tab. The old tree nodes are not rebound.
            this.Panes.Clear();
        }

        /// <summary>
        /// Saves the layout for the solution.
        /// </summary>
        /// <param name="settings">The solution layout settings.</param>
        void ISolutionObserver.SaveSolutionLayout(SolutionLayoutSettings settings)
        {
            // Preview panes are not saved, so the stored IsPreview is always false. The cast
            // assumes every DocumentItem is also a tree item. SelectedItem must not be null.
            settings.OpenedPanes = this.Panes
                .Where(p => !p.IsPreview)
                .Select(pane =>
                    new OpenedPane
                    {
                        DocumentItem = pane.DocumentItem.GetTreePath(),
                        SelectedItem = pane.SelectedItem.GetTreePath(),
                        IsPreview = pane.IsPreview
                    })
                .ToArray();
        }

        /// <summary>
        /// Restores the solution layout.
        /// </summary>
        /// <param name="solutionMap">The solution map.</param>
        /// <param name="settings">The solution layout settings.</param>
        void ISolutionObserver.RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, SolutionLayoutSettings settings)
        {
            // Panes are added in reverse because AddPane inserts at the front. Saved panes [A, B,
            // C] are inserted C, then B, then A, so the tabs come back as [A, B, C].
            foreach (var openedPane in settings.OpenedPanes.AsEnumerable().Reverse())
            {
                var documentItem = solutionMap.Resolve(openedPane.DocumentItem);
                var selectedItem = solutionMap.Resolve(openedPane.SelectedItem);
                // If the saved path no longer resolves to a document host, documentItem is null
                // here. The pane is still added.
                AddPane(documentItem as IDocumentAreaHolderTreeItemViewModel,
                    selectedItem,
                    openedPane.IsPreview);
            }
        }

        /// <summary>
        /// Changes the selected item if the model changes.
        /// </summary>
        /// <param name="args">Contains the new select item and various properties.</param>
        void ISelectedItemObserver.ChangeSelectedItem(SelectedItemEventArgs args)
        {
            // Ignore selection changes that come from the tab-strip/pane machinery.
            if (args.SelectAsListItem)
            {
                return;
            }

            ChangeSelectedItem(args.Item);
        }

        /// <summary>
        /// Changes the selected item if the model changes.
        /// </summary>
        /// <param name="item">The tree item to display or select in center pane.</param>
        private void ChangeSelectedItem(ITreeItemViewModel item)
        {
            item = ResolveFreshTreeItem(item);

            if (item == null)
            {
                SelectedPane = null;
                return;
            }

            // Direct editor hosts are already usable. Do not apply the filtered DocumentViewModel here.
            IDocumentAreaHolderTreeItemViewModel document;

            // An active direct host is used as is. Any other item opens the document it belongs
            // to.
            if (item is IDocumentAreaHolderTreeItemViewModel directDocument && directDocument.IsActive)
            {
                document = directDocument;
            }
            else
            {
                document =
                    ResolveFreshTreeItem(item.DocumentViewModel)
                        as IDocumentAreaHolderTreeItemViewModel;
            }

            if (document == null)
            {
                SelectedPane = null;
                return;
            }

            // Resolves again by path, because the document found above may be a stale wrapper. If
            // that fails, it keeps the document it already has.
            document = (ResolveFreshTreeItem(document) as IDocumentAreaHolderTreeItemViewModel) ?? document;

            // The lookup goes in a fixed order. First it takes a pane already showing this
            // document. If there is none, it reuses the preview tab. Only if neither exists does
            // it add a new preview pane at index 0. So there is at most one preview pane, and
            // clicking through the tree replaces its content instead of piling up tabs.
            var paneModel =
                this.Panes.FirstOrDefault(p => SameDocument(p.DocumentItem, document))
                ??
                this.Panes.FirstOrDefault(p => p.IsPreview)
                ??
                AddPane(document, item, true);

            // This runs on a reused pane too, so a pane found by path is rebound to the fresh
            // document and the clicked item.
            paneModel.SetDocumentItem(document, item);
            paneModel.ForceRefreshDocumentBinding();
            // Select only after binding, so the SelectedItem pushed by RefreshSelectedItem is the
            // new item.
            SelectedPane = paneModel;

            // Agent project documents should refresh their code/editor surface on activation.
            if (document is AgentDefinitionViewModel agentDocument &&
                agentDocument.Area is AgentAreaViewModel agentArea)
            {
                agentArea.NotifyModelRefreshed();
            }
        }

        private ITreeItemViewModel ResolveFreshTreeItem(ITreeItemViewModel item)
        {
            if (item == null)
            {
                return null;
            }

            var treePath = item.GetTreePath();

            if (string.IsNullOrWhiteSpace(treePath))
            {
                // An item with no path cannot be looked up, so it is returned unchanged.
                return item;
            }

            // If the path no longer resolves, it falls back to the original object instead of
            // null.
            return TreeItemViewModelResolver.Resolve(treePath) ?? item;
        }

        /// <summary>
        /// Rebinds an open pane to the current tree node after a module-light project refresh.
        /// </summary>
        private void RebindPaneAfterModuleRefresh(DocumentPaneViewModel pane)
        {
            if (pane.DocumentItem == null)
            {
                return;
            }

            var documentPath = pane.DocumentItem.GetTreePath();

            if (string.IsNullOrWhiteSpace(documentPath))
            {
                return;
            }

            // The pane is left as it is when its path cannot be resolved or no longer names a
            // document host.
            if (!(TreeItemViewModelResolver.Resolve(documentPath) is IDocumentAreaHolderTreeItemViewModel freshDocument))
            {
                return;
            }

            var selectedPath = pane.SelectedItem?.GetTreePath();

            // If the selected node is gone, the pane falls back to the document itself.
            ITreeItemViewModel freshSelected =
                !string.IsNullOrWhiteSpace(selectedPath)
                    ? TreeItemViewModelResolver.Resolve(selectedPath) ?? freshDocument
                    : freshDocument;

            pane.SetDocumentItem(freshDocument, freshSelected);
        }

        private static bool SameDocument(IDocumentAreaHolderTreeItemViewModel left, IDocumentAreaHolderTreeItemViewModel right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left == null || right == null)
            {
                return false;
            }

            // Re-resolved tree nodes may be new UI wrappers after Area hydration.
            // Path identity is the stable comparison for open editor hosts.
            var leftPath = left.GetTreePath();
            var rightPath = right.GetTreePath();

            // Returns false when the left path is empty, even if the right path is also empty. Two
            // items with no path match only if they are the same object. The match ignores case,
            // so "Src/A" and "src/a" count as the same document.
            return leftPath.Length > 0 &&
                   string.Equals(leftPath, rightPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
