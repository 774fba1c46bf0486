/*
 * A Telerik drop-down button whose content and tooltip show the bound filter model's expression as
 * readable text, or a resource string when there is no text. Setting FilterModel and closing the
 * drop-down both rebuild that text. On opening, the inner Filter is refreshed once per open–close
 * cycle, and only if the model asks for it.
 */
using System.Windows;

using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;
using SolveLix.CodeCruiser.Windows.v2.Properties;

using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter
{
    using System.Windows;

    public partial class DataFilterDropDownButton : RadDropDownButton
    {
        /// <summary>
        /// Set on the first opening event and cleared on close, so further opening events before a
        /// close skip the refresh.
        /// </summary>
        private bool _opened;

        public static readonly DependencyProperty FilterModelProperty =
            DependencyProperty.Register(
                "FilterModel",
                typeof(IFilterModel),
                typeof(DataFilterDropDownButton),
                new PropertyMetadata(
                    null,
                    FilterModel_PropertyChanged)
            );

        private static void FilterModel_PropertyChanged(DependencyObject d, 
            DependencyPropertyChangedEventArgs e)
        {
            ((DataFilterDropDownButton)d).RefreshContent(e.NewValue as IFilterModel);
        }

        public DataFilterDropDownButton()
        {
            InitializeComponent();
        }

        public IFilterModel FilterModel
        {
            get => (IFilterModel) GetValue(FilterModelProperty);
            set => SetValue(FilterModelProperty, value);
        }

        private void DataFilterDropDownButton_OnDropDownOpening(object sender, RoutedEventArgs e)
        {
            if (_opened) return;

            // Only an IDropDownFilterModel with RefreshBeforeExpand set triggers the refresh; any
            // other model opens unchanged.
            if (FilterModel is IDropDownFilterModel filterModel && filterModel.RefreshBeforeExpand)
            {
                Filter.Refresh();
            }

            _opened = true;
        }

        private void DataFilterDropDownButton_OnDropDownClosed(object sender, RoutedEventArgs e)
        {
            // Rebuilds the caption from the current model so it matches the filter text as it
            // stands after the drop-down closes.
            RefreshContent(FilterModel);

            _opened = false;
        }

        private void RefreshContent(IFilterModel filterModel)
        {
            string content = null;

            if (filterModel != null)
            {
                // Builds a human-readable expression context from the model's left members and
                // right operand links, then applies it to FilterText with the model's
                // TypesManager.
                content = ExpressionContextFactories.Human.Create(
                        filterModel.LeftMembers.ToHandler(),
                        filterModel.RightOperandLinks.ToHandler())
                    .ApplyToExpression(
                        filterModel.TypesManager,
                        filterModel.FilterText);
            }

            // Reached both for a null model and for an expression that renders to null or empty
            // text.
            if (string.IsNullOrEmpty(content))
            {
                content = Properties.Resources.DataFilterDropDownDefaultContent;
            }

            Content = content;
            ToolTip = content;
        }
    }
}
