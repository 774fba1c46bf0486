using System.ComponentModel;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    /// <summary>
    /// Shared panel of the data object properties.
    /// </summary>
    public abstract class DataObjectPropertyProperties<T, TViewModel> : BaseProperties<T, TViewModel>, ITypedMemberModelProperties
        where T : DataObjectProperty
        where TViewModel : ITreeItemViewModel
    {
        [Browsable(false)]
        public DataTypeDescriptor DataTypeDescriptor => TypesManager.GetDataTypeDescriptor(Model.GetDataType(TypesManager));

        /// <summary>
        /// Whether a value is required; null where the property has no such rule.
        /// </summary>
        [Browsable(false)]
        public virtual bool? IsRequiredField => null;

        /// <summary>
        /// Whether values must be unique; null where the property has no such rule.
        /// </summary>
        [Browsable(false)]
        public virtual bool? IsUniqueField => null;
    }
}
