/*
 * Code-behind for the main docking window. Start-up goes through Show: it loads XAML, applies the
 * theme and binds position to settings once, shows the window, and then defers building the dock
 * pane contents until the window has been rendered. The AI chat pane follows the workspace's AI
 * flag through PropertyChanged, but that is held back until the panes exist. Closing asks the
 * solution service first; only if the solution closes does the window save settings and the
 * docking layout.
 */
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Dialogs.Settings;
using SolveLix.CodeCruiser.Windows.Contracts.Views;
using SolveLix.Common;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.Windows.Dialogs;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2
{
    public partial class MainWindow : IMainWindowService, IDialogOwnerService
    {
        private readonly IEnvironmentService _environmentService;
        private readonly IServiceProvider _scope;
        private readonly IThemeService _themeService;
        private readonly ISettingsService _settingsService;
        private bool _initialized;
        /// <summary>
        /// Set once EnsureDockPanesLoaded has filled the panes. Until then, visibility sync does
        /// nothing.
        /// </summary>
        private bool _dockPanesLoaded;
        /// <summary>
        /// Records that the chat pane has been sized and selected since it was last enabled. It is
        /// reset on disable, so re-enabling selects the pane again.
        /// </summary>
        private bool _aiChatPanelInitiallyShown;

        public MainWindow(
            IThemeService themeService, 
            ISettingsService settingsService, 
            IEnvironmentService environmentService,
            IServiceProvider scope
        )
        {
            _environmentService = environmentService;
            _scope = scope;
            _themeService = themeService;
            _settingsService = settingsService;
        }

        public WorkspaceViewModel ViewModel
        {
            get => (WorkspaceViewModel)DataContext;
            // The handler is removed from the old model before it is added to the new one. The
            // extra removal on the new value stops the handler being attached twice when the same
            // model is assigned again.
            set
            {
                if (ViewModel is not null)
                {
                    ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
                    ViewModel.MainWindowService = null;
                }

                if (value is not null)
                {
                    value.MainWindowService = this;
                    value.PropertyChanged -= ViewModelOnPropertyChanged;
                    value.PropertyChanged += ViewModelOnPropertyChanged;
                }

                DataContext = value;
                SyncAiChatPanelVisibility();
            }
        }

        Window IDialogOwnerService.DialogOwner => this;

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or null property name means all properties changed, so it is handled like a
            // change to the AI flag. Any other property is ignored.
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != nameof(WorkspaceViewModel.AiFeaturesEnabled))
            {
                return;
            }

            if (Dispatcher.CheckAccess())
            {
                SyncAiChatPanelVisibility();
                return;
            }

            Dispatcher.BeginInvoke(new Action(SyncAiChatPanelVisibility));
        }

        private void SyncAiChatPanelVisibility()
        {
            // This may be called from a background thread, so it re-posts itself to the UI thread
            // instead of touching controls directly.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(SyncAiChatPanelVisibility));
                return;
            }

            // Before the deferred pane loading has run, this returns silently.
            // EnsureDockPanesLoaded calls it again once the panes are ready.
            if (!_dockPanesLoaded || AiChatPanel == null || ViewModel == null)
            {
                return;
            }

            bool enabled = ViewModel.AiFeaturesEnabled;
            AiChatPanel.IsHidden = !enabled;

            if (!enabled)
            {
                _aiChatPanelInitiallyShown = false;
                return;
            }

            EnsureBottomTabOrder();

            if (_aiChatPanelInitiallyShown)
            {
                return;
            }

            _aiChatPanelInitiallyShown = true;
            EnsureAiChatPanelSize();
            if (BottomTabs != null)
            {
                BottomTabs.SelectedItem = AiChatPanel;
            }
        }

        /// <summary>
        /// A NaN height (automatic sizing) or anything under 360 is raised to 360. For example, 200
        /// becomes 360, while 500 is left alone.
        /// </summary>
        private void EnsureAiChatPanelSize()
        {
            if (BottomSplitContainer == null)
            {
                return;
            }

            if (double.IsNaN(BottomSplitContainer.Height) || BottomSplitContainer.Height < 360)
            {
                BottomSplitContainer.Height = 360;
            }
        }

        /// <summary>
        /// If CloseSolution returns false, the close is cancelled and nothing is saved. Settings
        /// and layout are written only after the solution has closed.
        /// </summary>
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            if (!ViewModel.SolutionService.CloseSolution())
            {
                e.Cancel = true;
                return;
            }

            ViewModel.SaveSettings();
            // The layout is written as Layout.xml under the user application data path.
            var layoutFile = Path.Combine(_environmentService.UserApplicationDataPath, "Layout.xml");
            var layoutHelper = new SolveLix.Windows.Docking.LayoutHelper(layoutFile);
            layoutHelper.SaveLayout(DockingLayout);
        }

        /// <summary>
        /// EnsureInitialized runs first so the named XAML elements exist before the model is
        /// assigned and the window appears.
        /// </summary>
        public void Show(object viewModel)
        {
            EnsureInitialized();
            ViewModel = (WorkspaceViewModel)viewModel;
            Show();

            // Defer heavy panel loading until the window has been rendered
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // Loaded priority runs this after the first render. Panes must be filled
                    // before InitializeComponents, because it looks inside the properties pane's
                    // content.
                    EnsureDockPanesLoaded();
                    InitializeComponents(_scope);
                    StartupTrace.Write("MainWindow: ready");
                }),
                DispatcherPriority.Loaded);
        }

        public void SelectValidationPane()
        {
            EnsureInitialized();
            EnsureDockPanesLoaded();

            // This assumes the validation pane's parent is a RadPaneGroup; the cast throws if it
            // is not.
            RadPaneGroup tabGroup = (RadPaneGroup)ValidationPane.Parent;
            tabGroup.SelectedItem = ValidationPane;
            ValidationPane.Focus();
        }

        public void MovePropertiesFocus()
        {
            EnsureInitialized();
            EnsureDockPanesLoaded();
            PropertiesPane.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        /// <summary>
        /// Runs only once. The theme is applied before InitializeComponent, so the XAML loads with
        /// the chosen theme already in place.
        /// </summary>
        private void EnsureInitialized()
        {
            if (_initialized) return;

            StartupTrace.Write("MainWindow: ApplyTheme");
            _themeService.ApplyTheme(_settingsService.Common.Theme);

            StartupTrace.Write("MainWindow: InitializeComponent");
            InitializeComponent();
            StartupTrace.Write("MainWindow: InitializeComponent done");

            // Size, position and state follow the common settings, which are saved on close.
            var position = new WindowPositionViewModel(_settingsService);
            foreach (var (property, path) in new[] { (WidthProperty, "Width"), (HeightProperty, "Height"), (LeftProperty, "Left"), (TopProperty, "Top"), (WindowStateProperty, "WindowState") })
            {
                SetBinding(property, new Binding(path) { Source = position, Mode = BindingMode.TwoWay });
            }
            _initialized = true;
        }

        /// <summary>
        /// Each pane is filled only while its content is null, so later calls keep existing views.
        /// All of this needs ViewModel to be set already.
        /// </summary>
        private void EnsureDockPanesLoaded()
        {
            if (_dockPanesLoaded) return;

            StartupTrace.Write("MainWindow: load dock panes");
            if (ProjectPane.Content == null)
            {
                ProjectPane.Content = new SolveLix.Windows.TreeView.DocumentExplorerView
                {
                    Model = ViewModel.DocumentMapManager
                };
            }

            if (PropertiesPane.Content == null)
            {
                // The grid view inherits this DataContext, so the one-way SelectedProperties
                // binding resolves against the properties explorer.
                PropertiesPane.DataContext = ViewModel.PropertiesExplorer;
                var propertyGridView = new Views.PropertySetGridView();
                propertyGridView.SetBinding(
                    Views.PropertySetGridView.PropertySetProperty,
                    new Binding("SelectedProperties")
                    {
                        Mode = BindingMode.OneWay
                    });
                PropertiesPane.Content = propertyGridView;
            }

            if (DependenciesPane.Content == null)
            {
                DependenciesPane.DataContext = ViewModel.DependenciesExplorer;
                DependenciesPane.Content = new Views.DependenciesExplorerView();
            }

            EnsureValidationViewLoaded();

            if (AiChatPanel.Content == null)
            {
                AiChatPanel.DataContext = ViewModel.AiChat;
                AiChatPanel.Content = new Views.AiChatView();
            }

            EnsureBottomTabOrder();
            // The flag is set before the sync, which does nothing until the panes are loaded.
            _dockPanesLoaded = true;
            SyncAiChatPanelVisibility();

            StartupTrace.Write("MainWindow: dock panes loaded");
        }

        /// <summary>
        /// Searches the properties view's root Grid for a CustomPropertyGrid and gives it the
        /// provider from the container. If the view or grid is not found, it returns without
        /// assigning anything.
        /// </summary>
        private void InitializeComponents(IServiceProvider scope)
        {
            var containerGrid = (PropertiesPane.Content as Views.PropertySetGridView)?.Content as Grid;
            var customPropertyGrid = containerGrid?.ChildrenOfType<Views.CustomPropertyGrid>().FirstOrDefault();
            if (customPropertyGrid is null)
            {
                return;
            }

            customPropertyGrid.PropertyGridProvider = scope.GetRequiredService<IPropertyGridProvider>();
        }

        private void EnsureValidationViewLoaded()
        {
            if (ValidationPane.Content != null) return;

            ValidationPane.Content = new Views.ValidationView
            {
                DataContext = ViewModel.Validation
            };
        }

        /// <summary>
        /// Moves the chat pane to the first tab. If the pane is not in the collection (index -1),
        /// Remove does nothing and Insert adds it at position 0.
        /// </summary>
        private void EnsureBottomTabOrder()
        {
            if (BottomTabs.Items.IndexOf(AiChatPanel) == 0)
            {
                return;
            }

            BottomTabs.Items.Remove(AiChatPanel);
            BottomTabs.Items.Insert(0, AiChatPanel);
        }

        /// <summary>
        /// This goes through Window.Close, so it raises Closing and can be cancelled by
        /// WindowClosing.
        /// </summary>
        void IMainWindowService.Close()
        {
            Close();
        }
    }
}
