/*
 * Tree view model for an AzureConnection, with AzureConnectionProperties as its property set;
 * beyond the base class it adds only the icon and type names.
 */
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Connections;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections
{
    /// <summary>
    /// The icon file name in the attribute matches DefaultIconName, so the add-new entry and the
    /// tree item both name the connection-azure icon.
    /// </summary>
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "AzureConnection", NameSuffix = "NewAzureConnection", IconFileName = "connection-azure")]
    public sealed class AzureConnectionViewModel : BaseTreeViewModel<AzureConnection, AzureConnectionProperties>
    {
        public AzureConnectionViewModel(AzureConnection model) : base(model) {}

        public override string DefaultIconName => "connection-azure";
        public override string TypeName => CodeCruiser.ViewModels.Properties.Resources.ConnectionTypeName;
        public override string TypePluralName => CodeCruiser.ViewModels.Properties.Resources.ConnectionTypeName;
    }
}
