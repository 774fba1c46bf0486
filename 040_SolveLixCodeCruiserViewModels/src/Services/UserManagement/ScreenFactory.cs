/*
 * Builds a master-detail screen as a horizontal split. The first panel holds the data block
 * region, and the second holds a tab layout with one tab containing the details block region. Once
 * both regions exist, it links them with a block relation whose field pairs come from the
 * descriptor. It then lets each details action descriptor add default inputs to a matching wizard
 * action. Both of these last steps need the two regions, with their actions, to be built first. A
 * missing field or wizard action ends creation with an exception.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenFactory : IScreenFactory
    {
        private readonly IScreenDescriptor _descriptor;

        public ScreenFactory(IScreenDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public Screen Create(
            Func<string, IDataSource> dataSourceProvider,
            Func<string, Wizard> wizardProvider)
        {
            var screen = new Screen
            {
                DisplayName = _descriptor.DisplayName,
                Name = _descriptor.Name
            };

            var split = (SplitContainer)screen.Content.AddItem(ScreenItemType.SplitContainer);
            split.Orientation = SplitContainerOrientation.Horizontal;
            // Panel2, which receives the details tab layout below, is the panel kept at a fixed
            // size and the one that collapses.
            split.FixedPanel = SplitContainerPanel.Panel2;
            split.CollapsingPanel = SplitContainerPanel.Panel2;

            // The data region is created before the details region, so with the shared region
            // counter it gets the lower BlockRegion number.
            var dataBlockRegion = _descriptor.Data.Factory.Create(dataSourceProvider, wizardProvider);

            split.Panel1.Content.Children.Add(dataBlockRegion);

            var tab = new Tab
            {
                Caption = _descriptor.TabName,
                Name = _descriptor.TabName
            };

            var detailsBlockRegion = _descriptor.Details.Factory.Create(dataSourceProvider, wizardProvider);

            tab.Content.Children.Add(detailsBlockRegion);
            
            var tabLayout = (TabLayout)split.Panel2.Content.AddItem(ScreenItemType.TabLayout);

            tabLayout.Children.Add(tab);
            
            AddBlockRelation(screen, detailsBlockRegion, dataBlockRegion);

            AddWizardActionDefaults(dataBlockRegion, detailsBlockRegion);

            return screen;
        }

        /// <summary>
        /// Makes the details region the child and the data region the parent, and adds one field
        /// pair per relation descriptor. For example, ForeignProperty "RoleId" and PrimaryProperty
        /// "Id" pair the details field RoleId with the data field Id. With no descriptors, the
        /// relation is still added with an empty field list.
        /// </summary>
        private void AddBlockRelation(Screen screen, BlockRegion detailsBlockRegion, BlockRegion dataBlockRegion)
        {
            var blockRelation = new ScreenBlockRelation
            {
                Child = detailsBlockRegion,
                Parent = dataBlockRegion
            };
            
            foreach (IScreenBlockRelationDescriptor blockRelationDescriptor in _descriptor.BlockRelations)
            {
                var relationField = new ScreenBlockRelationField
                {
                    ChildField = GetBlockRelationProperty(detailsBlockRegion, blockRelationDescriptor.ForeignProperty),
                    ParentField = GetBlockRelationProperty(dataBlockRegion, blockRelationDescriptor.PrimaryProperty)
                };

                blockRelation.Fields.Add(relationField);
            }
            
            screen.BlockRelations.Add(blockRelation);
        }

        /// <summary>
        /// For each details action descriptor, its factory gets both regions and two name lookups,
        /// one per region's data source. It hands back a wizard property member and an element
        /// through out parameters. Only a non-null member leads to a new input. The input goes on
        /// the first action across both regions whose wizard name equals the descriptor's Wizard
        /// value. If no such action exists, an exception is thrown.
        /// </summary>
        private void AddWizardActionDefaults(BlockRegion dataBlockRegion, BlockRegion detailsBlockRegion)
        {
            foreach (IScreenBlockActionDescriptor actionDescriptor in _descriptor.Details.Actions)
            {
                actionDescriptor.Factory.CreateWizardDefaults(
                    dataBlockRegion,
                    detailsBlockRegion,
                    fieldName => dataBlockRegion.ScreenBlock.DataSource.Fields.FirstOrDefault(field => field.Name == fieldName),
                    fieldName => detailsBlockRegion.ScreenBlock.DataSource.Fields.FirstOrDefault(field => field.Name == fieldName),
                    out var propertyMember,
                    out var element);

                if (propertyMember != null)
                {
                    // Union lists the data region's actions first and drops references that appear
                    // twice, so on a name clash a data region action wins over a details one.
                    var wizardAction = dataBlockRegion.Actions
                        .Union(detailsBlockRegion.Actions)
                        .OfType<IWizardAction>()
                        .FirstOrDefault(w => w.Wizard.Name == actionDescriptor.Wizard);

                    if (wizardAction == null)
                    {
                        throw new Exception(string.Format("The '{0}' unique wizard action of the '{1}' screen was not found",
                            actionDescriptor.Wizard, _descriptor.Name));
                    }

                    var input = new Input(propertyMember, null, true);

                    wizardAction.Inputs.Add(input);

                    // Sets the value on the input just added.
                    input.Value = element;
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the region holds a screen block other than a
        /// GridScreenBlock. A name with no matching field throws an exception naming the region.
        /// </summary>
        private static IEntityField GetBlockRelationProperty(BlockRegion block, string name)
        {
            var result = ((GridScreenBlock)block.ScreenBlock).DataSource.Fields
                .FirstOrDefault(p => p.Name == name);

            if (result == null)
            {
                throw new Exception(string.Format("The '{0}' property of the '{1}' entity was not found",
                    name, block.Name));
            }

            return result;
        }
    }
}
