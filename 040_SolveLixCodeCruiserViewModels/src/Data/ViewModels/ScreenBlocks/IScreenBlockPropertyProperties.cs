/*
 * Editable properties of a screen block property: the entity field it is bound to, that field's
 * tree key, and a call that signals an appearance change.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.Properties;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks
{
    public interface IScreenBlockPropertyProperties : IModelProperties, INotifyPropertyChanged
    {
        TreeItemKey EntityFieldKey { get; set; }

        IEntityField EntityField { get; set; }

        void RaiseAppearanceChanged();
    }
}
