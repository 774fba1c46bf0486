/*
 * Chooses icons and bottom glyphs for navigation properties, which point from a data object to a
 * parent or child data object. The generic abstract base does all the work. The two sealed classes
 * only fix the type arguments for parent and child navigation.
 */
#pragma warning disable CS0108
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects;
using NavigationToParentDataObjectProperty = SolveLix.CodeCruiser.Data.DataObjects.NavigationToParentDataObjectProperty;
using NavigationToChildDataObjectProperty = SolveLix.CodeCruiser.Data.DataObjects.NavigationToChildDataObjectProperty;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
#pragma warning restore CS0108

public abstract class NavigationDataObjectPropertyViewModel<T, TViewModel, TProperties> :
    DataObjectPropertyViewModel<T, TViewModel, TProperties>, INavigationDataObjectPropertyViewModel
    where T : NavigationDataObjectProperty
    where TViewModel : INavigationDataObjectPropertyViewModel
    where TProperties : NavigationDataObjectPropertyProperties<T, TViewModel>, new()
{
    protected NavigationDataObjectPropertyViewModel(T model) : base(model)
    {
    }

    public override string DefaultIconName => "data-object";

    /// <summary>
    /// The checks run in order: an external-source target, then a cached target, then a child
    /// collection, and otherwise the default. For example, a cached target with field type
    /// NavigationChildCollection gets data-object-cache-list, and an external-source target gets
    /// its icon whatever the field type. A null DataObject fails both target checks and falls
    /// through to the field-type check.
    /// </summary>
    public override void RefreshIcon()
    {
        if (Model.DataObject is IExternalSourceDataObject)
        {
            IconName = "data-object-external-source";
            return;
        }
        if (Model.DataObject?.IsCached == true)
        {
            if (Model.FieldType == EntityFieldType.NavigationChildCollection)
            {
                IconName = "data-object-cache-list";
                return;
            }
            IconName = "data-object-cache";
            return;
        }
        if (Model.FieldType == EntityFieldType.NavigationChildCollection)
        {
            IconName = "data-object-list";
            return;
        }
        RestoreDefaultIcon();
    }

    public override void RefreshBottomGlyph()
    {
        // Only a single-child navigation whose relation exists and allows zero or one on the child
        // side gets relation-allow-zero. The property pattern also rejects a null Relation, and
        // every other case uses the base glyph.
        if (Model.FieldType == EntityFieldType.NavigationChildSingle && Model.Relation is { AllowZeroOrOneChildSide: true })
        {
            BottomGlyphIconName = "relation-allow-zero";
        }
        else
        {
            base.RefreshBottomGlyph();
        }
    }

    /// <summary>
    /// Exposes the typed model through the interface as the common NavigationDataObjectProperty
    /// base.
    /// </summary>
    NavigationDataObjectProperty INavigationDataObjectPropertyViewModel.Model => Model;
}

public sealed class NavigationToParentDataObjectPropertyViewModel : NavigationDataObjectPropertyViewModel<NavigationToParentDataObjectProperty, NavigationToParentDataObjectPropertyViewModel, NavigationToParentDataObjectPropertyProperties>
{
    public NavigationToParentDataObjectPropertyViewModel(NavigationToParentDataObjectProperty model)
        : base(model)
    {

    }
}

public sealed class NavigationToChildDataObjectPropertyViewModel : NavigationDataObjectPropertyViewModel<NavigationToChildDataObjectProperty, NavigationToChildDataObjectPropertyViewModel, NavigationToChildDataObjectPropertyProperties>
{
    public NavigationToChildDataObjectPropertyViewModel(NavigationToChildDataObjectProperty model)
        : base(model)
    {
    }
}
