using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
    /// <summary>
    /// Implements a view model for selected relations dialog.
    /// </summary>
    public sealed class SelectedRelationsDialogViewModel : StandardDialogContentViewModel
    {
        private ImportPairViewModel _selectedObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedRelationsDialogViewModel"/> class.
        /// </summary>
        public SelectedRelationsDialogViewModel(ICodeCruiserDialogCommands commands, ExtraGridColumn[] objectExtraNameColumns, IComparedPropertiesViewModelConverter propertyConverter, ImportPairViewModel[] comparedRelations) :
            base(new[] { commands.Close }, commands.Close, commands.Close)
        {
            ObjectExtraNameColumns = objectExtraNameColumns;
            PropertyConverter = propertyConverter;
            ComparedRelations = comparedRelations;
        }

        private IComparedPropertiesViewModelConverter PropertyConverter { get; }

        /// <summary>
        /// Gets the object extra grid columns.
        /// </summary>
        public ExtraGridColumn[] ObjectExtraNameColumns { get; private set; }

        /// <summary>
        /// Gets the compared objects.
        /// </summary>
        public ImportPairViewModel[] ComparedRelations { get; private set; }

        /// <summary>
        /// Gets or sets the selected object.
        /// </summary>
        public ImportPairViewModel SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                OnPropertyChanged(nameof(SelectedObject));
                // ComparedProperties is computed from SelectedObject, so bindings to it must be
                // told to re-read it here.
                OnPropertyChanged(nameof(ComparedProperties));
            }
        }

        /// <summary>
        /// The compared properties.
        /// </summary>
        public ComparedPropertyViewModel[] ComparedProperties => GetProperties(SelectedObject).ToArray();

        private IEnumerable<ComparedPropertyViewModel> GetProperties(ImportPairViewModel viewModel)
        {
            // A null selection yields an empty sequence instead of calling the converter.
            return viewModel != null ? PropertyConverter.Convert(viewModel.Properties) : Array.Empty<ComparedPropertyViewModel>();
        }
    }
}
