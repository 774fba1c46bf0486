using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Common
{
    /// <summary>
    /// Shared panel of the typed members (parameters, context and type properties): the data type
    /// is chosen from <see cref="Types"/>.
    /// </summary>
    public abstract class TypedBaseProperties<T, TViewModel> : BaseProperties<T, TViewModel>, ITypedMemberModelProperties
        where T : TypedBase
        where TViewModel : ITreeItemViewModel
    {
        [GUIComboBoxDataTypes(ItemsSourceBinding = nameof(Types))]
        [Display(ResourceType = typeof(DisplayResources), Name = "Type", Description = "TypeDesc", GroupName = "Basic", Order = 5)]
        public DataTypeHandle Type
        {
            get { return Model.DataType; }
            set
            {
                if (value.IsEmpty)
                    throw new ValidationException("Can't be empty");
                Model.DataType = value;
                OnTypeChanged();
            }
        }

        /// <summary>
        /// The data types this member may take.
        /// </summary>
        [Browsable(false)]
        public abstract IEnumerable<DataTypeDescriptor> Types { get; }

        [Browsable(false)]
        public DataTypeDescriptor DataTypeDescriptor => TypesManager.GetDataTypeDescriptor(Model.DataType);

        /// <summary>
        /// Raises the type and its descriptor; overrides reset what depends on the type first.
        /// </summary>
        protected virtual void OnTypeChanged() => OnPropertiesChanged(nameof(Type), nameof(DataTypeDescriptor));
    }
}
