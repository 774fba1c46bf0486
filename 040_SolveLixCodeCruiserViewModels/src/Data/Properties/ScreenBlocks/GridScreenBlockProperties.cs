/*
 * Exposes a grid screen block's options to the property editor. Each setter writes straight to the
 * GridScreenBlock model and raises a notification for that property. None of the setters compares
 * against the current value first, so a notification is raised even when nothing changes.
 * ItemsOnPage is shown as a double so the numeric editor can bind to it, but it is stored in the
 * model as an integer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    public sealed class GridScreenBlockProperties : ScreenBlockWithFieldsProperties<GridScreenBlock, GridScreenBlockViewModel>
    {
        #region ScreenBlockProperties

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.HasQuickFilter),
            Description = nameof(DisplayResources.HasQuickFilterDesc), GroupName = "Basic")]
        public bool HasQuickFilter
        {
            get => Model.HasQuickFilter;
            set
            {
                Model.HasQuickFilter = value;
                OnPropertyChanged(nameof(HasQuickFilter));
            }
        }

        [GUICheckBox]
        [Display(Name = "Inline Edit", Description = "Enable inline editing in generated runtime grid.",
            GroupName = "Basic")]
        public bool HasInlineEdit
        {
            get => Model.HasInlineEdit;
            set
            {
                Model.HasInlineEdit = value;
                OnPropertyChanged(nameof(HasInlineEdit));
            }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.EnabledPaging), Description = nameof(DisplayResources.EnabledPagingDesc), GroupName = "Basic")]
        public bool EnabledPaging
        {
            get => Model.EnabledPaging;
            set
            {
                Model.EnabledPaging = value;
                OnPropertyChanged(nameof(EnabledPaging));
            }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.WrapDataInGridCell), Description = nameof(DisplayResources.WrapDataInGridCellDesc), GroupName = "Basic")]
        public bool WrapDataInGridCell
        {
            get => Model.WrapDataInGridCell;
            set
            {
                Model.WrapDataInGridCell = value;
                OnPropertyChanged(nameof(WrapDataInGridCell));
            }
        }

        /// <summary>
        /// The editor is enabled only while EnabledPaging is true, with a minimum of 1 and no
        /// decimal digits.
        /// </summary>
        [GUINumericUpDown(IsEnabledBinding = nameof(EnabledPaging), Min = 1, NumberDigits = 0)]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ItemsOnPage),
            Description = nameof(DisplayResources.ItemsOnPageDesc), GroupName = "Basic")]
        public double ItemsOnPage
        {
            get => Model.ItemsOnPage;
            set
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even
                // value: 2.5 becomes 2 and 3.5 becomes 4. Values outside the int range throw
                // OverflowException.
                Model.ItemsOnPage = Convert.ToInt32(value);
                OnPropertyChanged(nameof(ItemsOnPage));
            }
        }

        #endregion
    }
}
