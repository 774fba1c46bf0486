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
    /// ViewModel class for selected relations overview page.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(IFactory<>))]
    public abstract class SelectedRelationsOverviewViewModel : NotifyObject
    {
        /// <summary>
        /// The full set passed to Initialize. The same array, with the same relation instances, is
        /// handed to the selection dialog.
        /// </summary>
        private ImportPairViewModel[] _comparedRelations;
        /// <summary>
        /// This is a snapshot that RefreshSelectedObjects rebuilds. It does not follow later
        /// changes to ComparedRelations by itself.
        /// </summary>
        private List<ImportPairViewModel> _selectedRelations;

        /// <summary>
        /// Creates new instance of <see cref="SelectedRelationsOverviewViewModel"/>.
        /// </summary>
        protected SelectedRelationsOverviewViewModel(ICommandFactory commandFactory, IWindowsService windowsService, ICodeCruiserDialogCommands commands, IObjectPropertyDescriptors objectPropertyDescriptors, params ExtraGridColumn[] objectExtraGridColumns)
        {
            WindowsService = windowsService;
            Commands = commands;
            // One converter is created here and shared with every relations dialog this view model
            // opens.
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
        /// Gets or sets the context relations.
        /// </summary>
        public ImportPairViewModel[] ComparedRelations
        {
            get { return _comparedRelations; }
            set
            {
                _comparedRelations = value;
                OnPropertyChanged(nameof(ComparedRelations));
                OnPropertyChanged(nameof(SelectedRelations));
            }
        }

        /// <summary>
        /// Gets the selected relations.
        /// </summary>
        public List<ImportPairViewModel> SelectedRelations
        {
            get { return _selectedRelations; }
            private set
            {
                _selectedRelations = value;
                OnPropertyChanged(nameof(SelectedRelations));
            }
        }

        /// <summary>
        /// Gets the object extra grid columns.
        /// </summary>
        public ExtraGridColumn[] ObjectExtraNameColumns { get; }

        /// <summary>
        /// Shows selection dialog for import relations.
        /// </summary>
        public void ShowSelectDialog()
        {
            var viewModel = GetDialogViewModel(ComparedRelations);
            WindowsService.ShowDialog(viewModel);

            // Re-read the Selected flags once the dialog returns, because the dialog works on the
            // same relation instances as this overview.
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
        /// Gets the <see cref="SelectedRelationsDialogViewModel"/> for import objects.
        /// </summary>
        /// <param name="comparedObjects">All compared relations.</param>
        /// <returns>
        /// New instance of <see cref="SelectedRelationsDialogViewModel"/>.
        /// </returns>
        protected virtual SelectedRelationsDialogViewModel GetDialogViewModel(ImportPairViewModel[] comparedObjects)
        {
            return new SelectedRelationsDialogViewModel(Commands, ObjectExtraNameColumns, PropertyConverter, comparedObjects);
        }

        private void DoUnselectAllObjects()
        {
            // Clears the flag on every compared relation, then rebuilds the snapshot so grids
            // bound to SelectedRelations update.
            foreach (var obj in ComparedRelations)
            {
                obj.Selected = false;
            }

            RefreshSelectedObjects();
        }

        /// <summary>
        /// Initialize grid properties.
        /// </summary>
        /// <param name="comparedRelations">All compared relations.</param>
        public void Initialize(ImportPairViewModel[] comparedRelations)
        {
            // The source must be set before the refresh below, which filters it.
            ComparedRelations = comparedRelations;
            RefreshSelectedObjects();
        }

        private void RefreshSelectedObjects()
        {
            // Keeps every relation whose Selected is anything other than false. When
            // ComparedRelations is null, the result is null rather than an empty list.
            SelectedRelations = ComparedRelations?.Where(p => p.Selected != false).ToList();
        }
    }
}
