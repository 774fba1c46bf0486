using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Common;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;

using System.Collections.Generic;
using System.Linq;

using VelveLia.Extensions.DependencyInjection;

using FC = SolveLix.CodeCruiser.ViewModels.Contracts.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
    /// <summary>
    /// ViewModel class for selected object overview page.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(IFactory<>))]
    public abstract class SelectedObjectsOverviewViewModel : NotifyObject
    {
        /// <summary>
        /// The full set passed to Initialize. The same array, with the same item instances, is
        /// handed to the selection dialog.
        /// </summary>
        private ImportPairViewModel[] _comparedObjects;
        /// <summary>
        /// This is a snapshot that RefreshSelectedObjects rebuilds. It does not follow later
        /// changes to ComparedObjects by itself.
        /// </summary>
        private List<ImportPairViewModel> _selectedObjects;

        /// <summary>
        /// Creates new instance of <see cref="SelectedObjectsOverviewViewModel"/>.
        /// </summary>
        protected SelectedObjectsOverviewViewModel(ICommandFactory commandFactory, IWindowsService windowsService, ICodeCruiserDialogCommands commands, IObjectPropertyDescriptors objectPropertyDescriptors, params ExtraGridColumn[] objectExtraGridColumns)
        {
            WindowsService = windowsService;
            Commands = commands;
            // One converter is created here and shared with every dialog this view model opens.
            PropertyConverter = new ComparedPropertiesViewModelConverter(objectPropertyDescriptors);
            ObjectExtraNameColumns = objectExtraGridColumns;

            RegisterCommands(commandFactory);
        }

        /// <summary>
        /// Gets the dialog commands.
        /// </summary>
        protected ICodeCruiserDialogCommands Commands { get; }

        /// <summary>
        /// Gets or sets a <see cref="IComparedPropertiesViewModelConverter"/>.
        /// </summary>
        protected IComparedPropertiesViewModelConverter PropertyConverter { get; set; }

        /// <summary>
        /// Gets the window service.
        /// </summary>
        protected IWindowsService WindowsService { get; set; }

        /// <summary>
        /// Gets the select command.
        /// </summary>
        public ICustomCommand SelectObjectsCommand { get; private set; }

        /// <summary>
        /// Gets the unselect all command.
        /// </summary>
        public ICustomCommand UnselectAllObjectsCommand { get; private set; }

        /// <summary>
        /// Gets or sets the context objects.
        /// </summary>
        public ImportPairViewModel[] ComparedObjects
        {
            get { return _comparedObjects; }
            set
            {
                _comparedObjects = value;
                OnPropertyChanged(nameof(ComparedObjects));
                OnPropertyChanged(nameof(SelectedObjects));
            }
        }

        /// <summary>
        /// Gets the selected objects.
        /// </summary>
        public List<ImportPairViewModel> SelectedObjects
        {
            get { return _selectedObjects; }
            private set
            {
                _selectedObjects = value;
                OnPropertyChanged(nameof(SelectedObjects));
            }
        }

        /// <summary>
        /// Gets the object extra grid columns.
        /// </summary>
        public ExtraGridColumn[] ObjectExtraNameColumns { get; }

        /// <summary>
        /// Shows selection dialog for import objects.
        /// </summary>
        public void ShowSelectDialog()
        {
            var viewModel = GetDialogViewModel(ComparedObjects);
            WindowsService.ShowDialog(viewModel);

            // Re-read the Selected flags once the dialog returns, because the dialog works on the
            // same item instances as this overview.
            RefreshSelectedObjects();
        }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            SelectObjectsCommand = commandFactory.CreateCommand(
                "Import.SelectObjects",
                DoSelectObjects,
                null,
                ImageGroups.Commands.GetFullName("select-import-objects"),
                new StringResource(typeof(FC::Resources), nameof(FC::Resources.Import_SelectObjects)));

            UnselectAllObjectsCommand = commandFactory.CreateCommand(
                "Import.SelectObjects",
                DoUnselectAllObjects,
                null,
                ImageGroups.Commands.GetFullName("unselect-all-import-objects"),
                new StringResource(typeof(FC::Resources), nameof(FC::Resources.Import_UnselectAllObjects)));
        }

        private void DoSelectObjects()
        {
            ShowSelectDialog();
        }

        /// <summary>
        /// Gets the <see cref="SelectedObjectsDialogViewModel"/> for import objects.
        /// </summary>
        /// <param name="comparedObjects">All compared objects.</param>
        /// <returns>
        /// New instance of <see cref="SelectedObjectsDialogViewModel"/>.
        /// </returns>
        protected virtual SelectedObjectsDialogViewModel GetDialogViewModel(ImportPairViewModel[] comparedObjects)
        {
            return new SelectedObjectsDialogViewModel(Commands, ObjectExtraNameColumns, PropertyConverter, comparedObjects);
        }

        private void DoUnselectAllObjects()
        {
            // Clears the flag on every compared item, then rebuilds the snapshot so grids bound to
            // SelectedObjects update.
            foreach (var obj in ComparedObjects)
            {
                obj.Selected = false;
            }

            RefreshSelectedObjects();
        }

        /// <summary>
        /// Initialize grid properties.
        /// </summary>
        /// <param name="comparedObjects">All compared objects.</param>
        public void Initialize(ImportPairViewModel[] comparedObjects)
        {
            // The source must be set before the refresh below, which filters it.
            ComparedObjects = comparedObjects;
            RefreshSelectedObjects();
        }

        private void RefreshSelectedObjects()
        {
            // Keeps every item whose Selected is anything other than false. When ComparedObjects
            // is null, the result is null rather than an empty list.
            SelectedObjects = ComparedObjects?.Where(p => p.Selected != false).ToList();
        }
    }
}
