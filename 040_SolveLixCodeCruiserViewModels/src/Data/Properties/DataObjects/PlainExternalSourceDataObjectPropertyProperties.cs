/*
 * Exposes a plain property of an external-source data object as editable settings: its name, value
 * format, data type and code default. Most setters write to the model and raise change
 * notifications for the editor. The type setter needs approval from the maintenance service for
 * the parent external-source object and then stores the handle directly. Unlike database-backed
 * properties, there is no database mapping, file storage, domain or validation rule here.
 * IsRequiredField and IsUniqueField are both fixed at false.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DisplayResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    public sealed class PlainExternalSourceDataObjectPropertyProperties : DataObjectPropertyProperties<PlainExternalSourceDataObjectProperty, PlainExternalSourceDataObjectPropertyViewModel>, IPlainDataObjectPropertyProperties
    {
        /// <summary>
        /// The override adds no rules. It only carries the Display metadata and passes the value
        /// through to the base.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "DataObjectPropertyName", Description = "DataObjectPropertyNameDesc", GroupName = "Basic", Order = 1)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
        public override bool? IsRequiredField => false;
        public override bool? IsUniqueField => false;

        [GUITreeViewModelComboBox(ItemsSourceBinding = "ValueFormats", ClearSelectionButtonVisible = true, CanEditAsSystem = true)]
        [Display(ResourceType = typeof(DisplayResources), Name = "ValueFormat", Description = "ValueFormatDesc", GroupName = "Basic")]
        public TreeItemKey ValueFormat
        {
            get
            {
                // An explicit format wins. Otherwise the key of the format derived from the module
                // is shown.
                return Model.Formatting?.GetTreeKey() ?? Model.GetFormat(Module.Model).GetTreeKey();
            }
            set
            {
                var valueFormat = this.ResolveValueFormat(value);
                // An unchanged format leaves the model as it is and raises no notification.
                if (Model.Formatting == valueFormat)
                {
                    return;
                }

                Model.Formatting = valueFormat;
                OnPropertyChanged(nameof(ValueFormat));
            }
        }

       [GUIComboBoxDataTypes(ItemsSourceBinding = "Types")]
        [Display(ResourceType = typeof(DisplayResources), Name = "Type", Description = "TypeDesc", GroupName = "Basic", Order = 5)]
        public DataTypeHandle Type
        {
            get
            {
                return Model.GetDataType(TypesManager);
            }
            set
            {
                if (value.IsEmpty)
                {
                    throw new ValidationException("Can't be empty");
                }

                // If the maintenance service rejects the type change for the parent
                // external-source object, the model keeps its old type.
                if (!MaintenanceService.ChangeTypeDataObjectProperty(ViewModel.GetParent<ExternalSourceDataObjectViewModel>().Model, Model, value))
                {
                    throw new ValidationException("Can't change due maintenance problem");
                }

                // The handle is stored as chosen, with no special-type or base-type mapping.
                Model.DataType = value;

                OnPropertiesChanged(nameof(Type), nameof(DataTypeDescriptor));
            }
        }

        [GUITextBox]
        [Display(ResourceType = typeof(DisplayResources), Name = "CodeDefault", Description = "CodeDefaultDesc", GroupName = "Basic")]
        public string CodeDefault
        {
            get
            {
                return Model.CodeDefault;
            }
            set
            {
                Model.CodeDefault = value;
                OnPropertyChanged(nameof(CodeDefault));
            }
        }
        [Browsable(false)]
        public IEnumerable<DataTypeDescriptor> Types
        {
            get
            {
                // A fixed collection, independent of this property's current state.
                return TypesCollectionManager.PlainExternalSourceDataObjectPropertyDataTypes;
            }
        }
    }
}
