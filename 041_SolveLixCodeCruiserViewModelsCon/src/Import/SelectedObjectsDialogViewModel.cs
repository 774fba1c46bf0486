/*
 * Holds the state of a dialog listing compared objects, their children and the properties of
 * whichever of the two is focused. Choosing an object loads its children and picks the first one.
 * IsObjectsFocused decides whether ComparedProperties reflects the selected object or the selected
 * child, and each setter raises ComparedProperties only when the change affects the focused side.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public sealed class SelectedObjectsDialogViewModel : StandardDialogContentViewModel
   {
      private bool _isObjectsFocused;
      private ImportPairViewModel _selectedObject;
      private ImportPairViewModel[] _objectChildren;
      private ImportPairViewModel _selectedObjectChild;

      public SelectedObjectsDialogViewModel(
         ICodeCruiserDialogCommands commands,
         ExtraGridColumn[] objectExtraNameColumns,
         IComparedPropertiesViewModelConverter propertyConverter,
         ImportPairViewModel[] comparedObjects)
         : base(new[] { commands.Close }, commands.Close, commands.Close, false)
      {
         // The backing field starts false, so this assignment raises the focus notifications.
         IsObjectsFocused = true;
         ObjectExtraNameColumns = objectExtraNameColumns;
         PropertyConverter = propertyConverter;
         ComparedObjects = comparedObjects;
      }

      private IComparedPropertiesViewModelConverter PropertyConverter { get; }

      public ExtraGridColumn[] ObjectExtraNameColumns { get; }

      public ImportPairViewModel[] ComparedObjects { get; }

      public bool IsObjectsFocused
      {
         get { return _isObjectsFocused; }
         set
         {
            // Equal values return early, so no redundant notifications are raised.
            if (_isObjectsFocused == value)
               return;

            _isObjectsFocused = value;
            OnPropertyChanged(nameof(IsObjectsFocused));
            // Both focus flags and the property list depend on this one field.
            OnPropertyChanged(nameof(IsObjectChildrenFocused));
            OnPropertyChanged(nameof(ComparedProperties));
         }
      }

      /// <summary>
      /// Inverse view of IsObjectsFocused with no state of its own.
      /// </summary>
      public bool IsObjectChildrenFocused
      {
         get { return !IsObjectsFocused; }
         set { IsObjectsFocused = !value; }
      }

      public ImportPairViewModel SelectedObject
      {
         get { return _selectedObject; }
         set
         {
            // No equality check: assigning the same object again resets the child selection to its
            // first child.
            _selectedObject = value;
            OnPropertyChanged(nameof(SelectedObject));
            // Setting the children also selects their first entry, which refreshes the properties
            // when the children side is focused.
            ObjectChildren = _selectedObject?.Children;
            if (IsObjectsFocused)
               OnPropertyChanged(nameof(ComparedProperties));
         }
      }

      public ImportPairViewModel SelectedObjectChild
      {
         get { return _selectedObjectChild; }
         set
         {
            _selectedObjectChild = value;
            OnPropertyChanged(nameof(SelectedObjectChild));
            if (IsObjectChildrenFocused)
               OnPropertyChanged(nameof(ComparedProperties));
         }
      }

      public ImportPairViewModel[] ObjectChildren
      {
         get { return _objectChildren; }
         private set
         {
            _objectChildren = value;
            OnPropertyChanged(nameof(ObjectChildren));
            // Empty or null children leave no child selected, so a focused children side shows no
            // properties.
            SelectedObjectChild = _objectChildren == null || _objectChildren.Length == 0
               ? null
               : _objectChildren[0];
         }
      }

      /// <summary>
      /// Rebuilt with fresh view models on every read, because the converter's Select is deferred
      /// and ToArray materializes it anew.
      /// </summary>
      public ComparedPropertyViewModel[] ComparedProperties => GetProperties(IsObjectsFocused
         ? SelectedObject
         : SelectedObjectChild)
         .ToArray();

      private IEnumerable<ComparedPropertyViewModel> GetProperties(ImportPairViewModel viewModel)
      {
         // With nothing selected, an empty array keeps the grid bound to a non-null list.
         if (viewModel == null)
            return new ComparedPropertyViewModel[0];

         return PropertyConverter.Convert(viewModel.Properties);
      }
   }
}
