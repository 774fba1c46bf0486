/*
 * Helpers that map screen model pieces to view-model export terms: a block region's data-block
 * kind, its PascalCase property name, and a wrapper around a concrete action export.
 * ToScreenViewModelAction picks the generic argument by testing the runtime type.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Actions.Service;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

internal static class ScreenViewModelExportExtensions
{
    /// <summary>
    /// Details and Chart blocks map to MultiItems; a Grid block gets ActiveItem only when it
    /// has exactly one relation whose parent block reads the same entity instance.
    /// </summary>
    public static ScreenDataBlockViewModelType GetDataBlockType(this BlockRegion blockRegion, ScreenBlockRelation[] depends)
    {
        switch (blockRegion.ScreenBlock.Type)
        {
            case ScreenBlockType.Details:
            case ScreenBlockType.Chart:
                return ScreenDataBlockViewModelType.MultiItems;
            case ScreenBlockType.Grid:
                // ReferenceEquals requires the very same entity instance, not an equal one. A Grid
                // with no relations or with more than one always falls through to
                // ActiveItemDataFunc.
                if (depends.Length == 1 && ReferenceEquals(depends[0].Parent.ScreenBlock.DataSource.Entity, blockRegion.ScreenBlock.DataSource.Entity))
                {
                    return ScreenDataBlockViewModelType.ActiveItem;
                }
                return ScreenDataBlockViewModelType.ActiveItemDataFunc;
            default:
                // Any block type other than Details, Chart or Grid is rejected here.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// A null action gives null rather than an exception. The type tests run in the order listed,
    /// and the first one that matches decides T. A type that matches none of them throws.
    /// </summary>
    public static IScreenViewModelActionExport ToScreenViewModelAction(this ActionExport action)
    {
        if (action == null)
        {
            return null;
        }
        if (action is DeleteActionExport)
        {
            return new ScreenViewModelActionExport<DeleteActionExport>((DeleteActionExport) action);
        }
        if (action is ChangeStatusActionExport)
        {
            return new ScreenViewModelActionExport<ChangeStatusActionExport>((ChangeStatusActionExport) action);
        }
        if (action is CreateNewWizardActionExport)
        {
            return new ScreenViewModelActionExport<CreateNewWizardActionExport>((CreateNewWizardActionExport) action);
        }
        if (action is EditWizardActionExport)
        {
            return new ScreenViewModelActionExport<EditWizardActionExport>((EditWizardActionExport) action);
        }
        if (action is ViewWizardActionExport)
        {
            return new ScreenViewModelActionExport<ViewWizardActionExport>((ViewWizardActionExport) action);
        }
        if (action is RefreshActionExport)
        {
            return new ScreenViewModelActionExport<RefreshActionExport>((RefreshActionExport) action);
        }
        if (action is OpenReportsActionExport)
        {
            return new ScreenViewModelActionExport<OpenReportsActionExport>((OpenReportsActionExport) action);
        }
        if (action is CustomServerActionExport)
        {
            return new ScreenViewModelActionExport<CustomServerActionExport>((CustomServerActionExport) action);
        }
        if (action is CustomClientActionExport)
        {
            return new ScreenViewModelActionExport<CustomClientActionExport>((CustomClientActionExport) action);
        }
        if (action is ReportActionExport)
        {
            return new ScreenViewModelActionExport<ReportActionExport>((ReportActionExport) action);
        }
        throw new ArgumentOutOfRangeException(nameof(action), "Unknown action type for screen view model export");
    }

    internal static string GetDataBlockPropertyName(this BlockRegion blockRegion)
    {
        return blockRegion.CodeName.ToPascalCase();
    }
}
