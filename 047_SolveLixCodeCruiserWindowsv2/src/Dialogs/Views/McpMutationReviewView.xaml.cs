/*
 * Code-behind that lets the user edit the entity, field, enum member and relation rows shown for
 * review. Each button carries its row view model in Tag. Add handlers call the tagged row's add
 * method directly. Remove handlers first find the owning entity or enum row by climbing the
 * element tree from the button, then ask that owner to drop the tagged child. Relation rows have
 * no owner row, so they are removed straight from the dialog view model's Relations collection.
 */
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using System.Windows;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class McpMutationReviewView : BaseUserControl
    {
        public McpMutationReviewView()
        {
            InitializeComponent();
        }

        private void AddField_Click(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement { Tag: EntityReviewRowViewModel entityReviewRowViewModel })
            {
                entityReviewRowViewModel.AddField();
            }
        }

        /// <summary>
        /// Only a RadButton whose Tag is a field row acts; any other sender is ignored.
        /// </summary>
        private void RemoveField_Click(object sender, RoutedEventArgs e)
        {
            if (sender is not Telerik.Windows.Controls.RadButton { Tag: FieldReviewRowViewModel fieldReviewRowViewModel })
            {
                return;
            }

            // The field row gives no link to its entity, so the owner is found from the button's
            // ancestors; if no ancestor has an entity row as DataContext, nothing is removed.
            var entityReviewRowViewModel = FindParentEntity(sender as DependencyObject);
            if (entityReviewRowViewModel is null)
            {
                return;
            }

            entityReviewRowViewModel.RemoveField(fieldReviewRowViewModel);
        }

        private void AddEnumMember_Click(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement { Tag: EnumReviewRowViewModel enumReviewRowViewModel })
            {
                enumReviewRowViewModel.AddMember();
            }
        }

        /// <summary>
        /// Mirrors RemoveField_Click for enum members: a RadButton tagged with a member row, with
        /// the owning enum found by climbing the tree.
        /// </summary>
        private void RemoveEnumMember_Click(object sender, RoutedEventArgs e)
        {
            if (sender is not Telerik.Windows.Controls.RadButton { Tag: EnumMemberReviewRowViewModel enumMemberReviewRowViewModel })
            {
                return;
            }

            var enumReviewRowViewModel = FindParentEnum(sender as DependencyObject);
            if (enumReviewRowViewModel is null)
            {
                return;
            }

            enumReviewRowViewModel.RemoveMember(enumMemberReviewRowViewModel);
        }

        /// <summary>
        /// Needs the dialog view model as DataContext; without it, or without a relation-tagged
        /// RadButton, the click does nothing.
        /// </summary>
        private void RemoveRelation_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is not McpMutationReviewDialogViewModel dialogViewModel)
            {
                return;
            }

            if (sender is not Telerik.Windows.Controls.RadButton { Tag: RelationReviewRowViewModel relationRowViewModel })
            {
                return;
            }

            dialogViewModel.Relations.Remove(relationRowViewModel);
        }

        /// <summary>
        /// Tests the start element first, then climbs. It prefers the logical parent and falls back
        /// to the visual parent, which reaches through templated elements that have no logical
        /// parent. The button's own DataContext is a field row, so the match comes from a higher
        /// element. Returns null once the root is passed without a match.
        /// </summary>
        private static EntityReviewRowViewModel? FindParentEntity(DependencyObject? source)
        {
            while (source is not null)
            {
                if (source is FrameworkElement frameworkElement &&
                    frameworkElement.DataContext is EntityReviewRowViewModel entityReviewRowViewModel)
                {
                    return entityReviewRowViewModel;
                }

                source = LogicalTreeHelper.GetParent(source) ?? System.Windows.Media.VisualTreeHelper.GetParent(source);
            }

            return null;
        }

        /// <summary>
        /// Same climb as FindParentEntity, stopping at the first element whose DataContext is an
        /// enum row.
        /// </summary>
        private static EnumReviewRowViewModel? FindParentEnum(DependencyObject? source)
        {
            while (source is not null)
            {
                if (source is FrameworkElement frameworkElement &&
                    frameworkElement.DataContext is EnumReviewRowViewModel enumReviewRowViewModel)
                {
                    return enumReviewRowViewModel;
                }

                source = LogicalTreeHelper.GetParent(source) ?? System.Windows.Media.VisualTreeHelper.GetParent(source);
            }

            return null;
        }
    }
}
