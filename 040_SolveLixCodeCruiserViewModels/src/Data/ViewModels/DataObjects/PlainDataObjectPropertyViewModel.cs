/*
 * View model for a plain data-object property: it carries the field expression processor supplied
 * at construction, marks primary-key fields with their own icon, and takes its bottom glyph from
 * the shared security helper.
 */
#pragma warning disable CS0108
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;
using PlainDataObjectProperty = SolveLix.CodeCruiser.Data.DataObjects.PlainDataObjectProperty;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
#pragma warning restore CS0108

[AddNew(typeof(Resources), nameof(Resources.DataObjectProperty), NameSuffix = "NewDataObjectProperty", IconFileName = @"data-object-property")]
public class PlainDataObjectPropertyViewModel : DataObjectPropertyViewModel<PlainDataObjectProperty, PlainDataObjectPropertyViewModel, PlainDataObjectPropertyProperties>, IPlainDataObjectPropertyViewModel
{
    public PlainDataObjectPropertyViewModel(PlainDataObjectProperty model, IFieldExpressionProcessor expressionProcessor) : 
        base(model)
    {
        ExpressionProcessor = expressionProcessor;
    }

    public IFieldExpressionProcessor ExpressionProcessor { get; }

    IPlainDataObjectProperty IPlainDataObjectPropertyViewModel.Model => Model;
    IPlainDataObjectPropertyProperties IPlainDataObjectPropertyViewModel.Properties => Properties;

    public override string DefaultIconName => "data-object-property";

    public override void RefreshIcon()
    {
        // The key test reads the enclosing DataObjectViewModel's model, so the result depends on
        // where this item sits in the tree.
        var dataObject = GetParent<DataObjectViewModel>(false);
        // A null Key means there is no primary key, so the default icon is restored. Otherwise the
        // icon changes only when this property's model is one of the key fields.
        if (dataObject.Model.Key != null && dataObject.Model.Key.Fields.Contains(Model))
        {
            IconName = "data-object-property-primary-key";
            return;
        }
        RestoreDefaultIcon();
    }

    public override void RefreshBottomGlyph()
    {
        BottomGlyphIconName = SecurityBottomGlyphHelper.GetSecurityGlyph(Model, true);
    }

    /// <summary>
    /// Exposing the model as an entity field is what lets the parent data object's GetFields find
    /// this view model.
    /// </summary>
    IEntityField IEntityFieldViewModel.Model => Model;
}
